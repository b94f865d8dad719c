using Elravan.Server;

namespace Rambo.Utils
{
    /// <summary>
    /// The code shown to the player in an error dialog: the category (GameErrorCode) plus the
    /// server error's number, then the failing part's own code when there is one. Example: an
    /// InitializationError with ServerError 3 from task "GW" reads "110003-GW".
    /// </summary>
    public class ComplexErrorCode
    {
        public ComplexErrorCode(GameErrorCode gameErrorCode)
            : this(gameErrorCode, ServerError.None, null)
        {
        }

        public ComplexErrorCode(GameErrorCode gameErrorCode, ServerError serverError)
            : this(gameErrorCode, serverError, null)
        {
        }

        public ComplexErrorCode(GameErrorCode gameErrorCode, object subCode)
            : this(gameErrorCode, ServerError.None, subCode)
        {
        }

        public ComplexErrorCode(GameErrorCode gameErrorCode, ServerError serverError, object subCode)
        {
            GameErrorCode = gameErrorCode;

            ErrorCode = ((int)gameErrorCode + (int)serverError).ToString();
            if (subCode != null && subCode.ToString() != string.Empty)
            {
                ErrorCode += "-" + subCode;
            }
        }

        public GameErrorCode GameErrorCode { get; private set; }
        public string ErrorCode { get; private set; }

        /// <summary>
        /// Locale key of the dialog text; {0} takes the code.
        /// </summary>
        public string Message
        {
            get { return "error_message"; }
        }
    }
}
