using Elravan.Payments;
using Xunit;

namespace Rambo.Tests.Server
{
    [Collection("Server")]
    public class PaymentTests
    {
        private readonly ServerFixture _server;

        public PaymentTests(ServerFixture server)
        {
            _server = server;
            _server.Reset();
        }

        [Fact]
        public void PurchaseIsAnsweredUnpaid()
        {
            var payments = PaymentManager.Create();
            IPayment failed = null, succeeded = null;
            payments.PurchaseFailed += p => failed = p;
            payments.PurchaseSucceeded += p => succeeded = p;

            payments.Purchase("gold_pack_1");
            ServerFixture.RunUntil(() => failed != null);

            Assert.Null(succeeded);
            Assert.Equal("gold_pack_1", failed.ProductId);
            Assert.Null(failed.Receipt);
        }
    }
}
