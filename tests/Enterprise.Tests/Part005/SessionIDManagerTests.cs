using System.Linq;
using EvriVex.Security;
using Xunit;

namespace Enterprise.Tests.Part005
{
    // The test assembly's App.config names acSessionIDManager in system.web/sessionState, as the web.config does.
    public class SessionIDManagerTests
    {
        private const string Alphabet = "aBdfIjloPrTuXz082165";

        [Fact]
        public void CreatesEightyCharacterIdsThatValidate()
        {
            var manager = new acSessionIDManager();
            string first = manager.CreateSessionID(null);
            string second = manager.CreateSessionID(null);

            Assert.Equal(acSessionIDManager.KEY_LENGTH, first.Length);
            Assert.True(first.All(c => Alphabet.Contains(c)));
            Assert.NotEqual(first, second);
            Assert.True(manager.Validate(first));
        }

        [Fact]
        public void RequestWithoutSessionIdIsValid()
        {
            Assert.True(new acSessionIDManager().Validate(null));
        }

        [Theory]
        [InlineData(79, 'a')]   // too short
        [InlineData(80, 'c')]   // character outside the alphabet
        public void ForeignIdsAreRejected(int length, char last)
        {
            var manager = new acSessionIDManager();
            string id = manager.CreateSessionID(null).Substring(0, length - 1) + last;

            Assert.False(manager.Validate(id));
        }
    }
}
