/*
 * Wraps the front API's operation service to list users and to read the current one.
 */
using System.Collections.Generic;
using System.Linq;
using Plugin.App.Interfaces;
using Resto.Front.Api;
using Resto.Front.Api.Data.Security;
using Serilog;
using LazyCache;

namespace Plugin.App.Services
{
    public class UserService : IUserService
    {
        private readonly ILogger _logger;
        private readonly IOperationService _operationService;
        private readonly IAppCache _cache;

        public UserService(ILogger logger, IOperationService operationService, IAppCache cache)
        {
            _logger = logger;
            _cache = cache;
            _operationService = operationService;
        }

        /// <summary>
        /// With the default IsActive of true, only users whose session is open are returned.
        /// Passing false returns every user the operation service reports, so a waiter with no open
        /// shift appears only then.
        /// </summary>
        public List<IUser> GetAllUsers(bool IsActive = true)
        {
            var waiters = _operationService.GetUsers();

            if (!IsActive)
                return waiters.ToList();

            return waiters.Where(q => q.IsSessionOpen).ToList();
        }

        public IUser GetCurrentUser()
        {
            return _operationService.GetCurrentUser();
        }
    }
}
