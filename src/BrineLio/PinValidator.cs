/*
 * Throttles PIN entry for the active user, with all state kept on User: the failure count and the
 * time before which no new attempt is allowed. ValidatePin compares against the stored PIN. A
 * match clears both values through Reset. A mismatch adds one to the count and then sets a wait
 * deadline from the new count. Callers are expected to check MayValidate before calling
 * ValidatePin, and can read NumFailedAttempts and TimeToWaitUntilNextAttempt to tell the user how
 * long to wait.
 */
using System;
using SolvaNor;

namespace BrineLio
{
    public static class PinValidator
    {
        public static void Reset()
        {
            User.SetActiveUserPinNumErrors(0);
            User.SetActiveUserPinTimeUntilNextAttempt(null);
        }

        public static bool ValidatePin(String pin)
        {
            // String.CompareTo returns 0 only for an equal string, so a null pin compares unequal
            // and counts as a failure.
            if (User.GetActiveUserPin().CompareTo(pin) == 0)
            {
                Reset();
                return true;
            }
            else
            {
                // The count is raised before SetWaitingPeriod, which reads it back, so the
                // deadline always matches the failure that was just recorded.
                User.SetActiveUserPinNumErrors(User.GetActiveUserPinNumErrors() + 1);

                //set timeOut
                SetWaitingPeriod();
                return false;
            }
        }

        public static int NumFailedAttempts()
        {
            return User.GetActiveUserPinNumErrors();
        }

        public static DateTime? TimeToWaitUntilNextAttempt()
        {
            return User.GetActiveUserPinTimeUntilNextAttempt();
        }

        public static bool MayValidate()
        {
            // A null deadline means no wait is pending. Otherwise the caller may retry only once
            // the current time is strictly past the deadline.
            if (User.GetActiveUserPinTimeUntilNextAttempt() != null)
            {
                if (User.GetActiveUserPinTimeUntilNextAttempt() != null)
                    return DateTime.Now > User.GetActiveUserPinTimeUntilNextAttempt();
                else
                    return false;
            }
            else
                return true;
        }

        private static void SetWaitingPeriod()
        {
            DateTime? waitUntil = null;

            // Failures 1 to 3 leave the deadline null, so there is no wait. Failure 4 waits 5 s, 5
            // waits 10 s, 6 waits 20 s, 7 waits 40 s, and every failure after 7 waits 60 s. For
            // example, an eighth failure now means MayValidate stays false for the next minute.
            switch (User.GetActiveUserPinNumErrors())
            {
                case 4: waitUntil = DateTime.Now.AddSeconds(5);break;
                case 5: waitUntil = DateTime.Now.AddSeconds(10); break;
                case 6: waitUntil = DateTime.Now.AddSeconds(20); break;
                case 7: waitUntil = DateTime.Now.AddSeconds(40); break;
                default:
                    if (User.GetActiveUserPinNumErrors() > 7)
                        waitUntil = DateTime.Now.AddSeconds(60);
                    break;
            }
            User.SetActiveUserPinTimeUntilNextAttempt(waitUntil);
        }
    }
}
