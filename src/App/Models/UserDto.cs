/*
 * A plain user record: id, name, and the list's selected flag.
 */
using System;

namespace Plugin.App.Models
{
    public class UserDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }
    }
}
