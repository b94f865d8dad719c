/*
 * Checks that a purchase the billing client reports as paid is still not credited when no signed
 * receipt backs it. The PaymentManager must raise PurchaseFailed, carrying the receipt, and never
 * PurchaseSucceeded.
 */
using System.Collections.Generic;
using Elravan.Payments;
using GooglePlayBilling;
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
        public void APaymentTheStoreTookIsNotCreditedWithoutASignedReceipt()
        {
            string userId;
            var queue = _server.OpenSession(out userId);
            var sessionId = _server.Host.GetPlayer(userId).SessionId;
            var payments = PaymentManager.Create();
            // Init gets the session's queue and id from the fixture, so the purchase goes through
            // the opened session; only gold_pack_1 is registered.
            payments.Init(null, new List<string> { "gold_pack_1" }, queue, sessionId, null);
            IPayment failed = null, succeeded = null;
            payments.PurchaseFailed += p => failed = p;
            payments.PurchaseSucceeded += p => succeeded = p;

            // The static Paid flag is reset in finally, so a failed assertion cannot leave later
            // tests in the collection with purchases that report as paid.
            BillingClient.Paid = true;
            try
            {
                payments.Purchase("gold_pack_1");
                ServerFixture.RunUntil(() => failed != null);
            }
            finally
            {
                BillingClient.Paid = false;
            }

            Assert.Null(succeeded);
            Assert.NotNull(failed.Receipt);
        }
    }
}
