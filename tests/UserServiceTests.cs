/*
 * Checks UserService's session filter against a host with one open and one closed session.
 * Logger.None discards the logging, and CachingService is LazyCache's in-memory cache.
 */
using System.Linq;
using LazyCache;
using Plugin.App.Services;
using Resto.Front.Api;
using Xunit;

namespace Plugin.Tests
{
    public class UserServiceTests
    {
        [Fact]
        public void GetAllUsersListsOpenShiftsUnlessAskedForEveryone()
        {
            var host = new Host();
            host.Users.Add(new User { Name = "Анна", IsSessionOpen = true });
            host.Users.Add(new User { Name = "Вера", IsSessionOpen = false });
            var service = new UserService(Serilog.Core.Logger.None, host, new CachingService());

            // The default IsActive true keeps only Анна; false returns both users.
            Assert.Equal(new[] { "Анна" }, service.GetAllUsers().Select(user => user.Name));
            Assert.Equal(2, service.GetAllUsers(false).Count);
        }
    }
}
