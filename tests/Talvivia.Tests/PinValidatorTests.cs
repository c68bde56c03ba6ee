/*
 * Checks that PinValidator counts wrong PINs for the active user, clears the count on a right PIN,
 * and after the fourth failure refuses attempts for about five seconds, even once the cached user
 * is reloaded. Each test starts from an empty database with one active user holding a known PIN.
 */
using System;
using BrineLio;
using SolvaNor;
using Xunit;

namespace Talvivia.Tests
{
    public class PinValidatorTests
    {
        private static void ActiveUserWithPin(string pin)
        {
            ProgramFolder.ClearDataBase();
            User.ClearActiveUser();
            StartUp.CheckUpdateAndBootOrm();
            User.CreateUserDB(7, "pin@example.org", "md5", "session", "internal", null);
            User.GetActiveUser().userPin = pin;
        }

        [Fact]
        public void RightPinIsAcceptedAndClearsTheFailures()
        {
            ActiveUserWithPin("1234");

            Assert.False(PinValidator.ValidatePin("0000"));
            Assert.Equal(1, PinValidator.NumFailedAttempts());
            Assert.True(PinValidator.ValidatePin("1234"));
            Assert.Equal(0, PinValidator.NumFailedAttempts());
        }

        [Fact]
        public void FourthWrongPinMakesTheUserWaitFiveSecondsAcrossRestarts()
        {
            ActiveUserWithPin("1234");
            for (int i = 0; i < 3; i++)
                PinValidator.ValidatePin("0000");
            Assert.True(PinValidator.MayValidate());

            PinValidator.ValidatePin("0000");

            // Dropping the cached user and loading it again shows that the failure count and the
            // wait are read back from the database.
            User.ClearActiveUser();
            User.GetActiveUser();
            Assert.Equal(4, PinValidator.NumFailedAttempts());
            Assert.False(PinValidator.MayValidate());
            Assert.InRange((PinValidator.TimeToWaitUntilNextAttempt().Value - DateTime.Now).TotalSeconds, 3, 5);
        }
    }
}
