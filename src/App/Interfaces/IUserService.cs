/*
 * Users from the host: by the tests, GetAllUsers() keeps open sessions only and GetAllUsers(false)
 * keeps everyone.
 */
using System.Collections.Generic;
using Resto.Front.Api.Data.Security;

namespace Plugin.App.Interfaces
{
    public interface IUserService
    {
        List<IUser> GetAllUsers(bool IsActive = true);
        IUser GetCurrentUser();
    }
}
