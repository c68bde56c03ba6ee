/*
 * Carries the outcome of a validation: a pass or fail flag, and a message to show on failure.
 */
namespace Com.Talvivia.Util
{

    public class ValidationResult
    {

        private string message;
        private bool result;

        /// <summary>
        /// A default instance reads as failed with an empty message until Result is set.
        /// </summary>
        public ValidationResult()
        {
            this.message = "";
            this.result = false;
        }

        public ValidationResult(string message, bool result)
        {
            this.message = message;
            this.result = result;
        }

        // setters and getters

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public bool Result
        {
            get { return result; }
            set { result = value; }
        }
    }
}
