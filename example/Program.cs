// Does the host's part: fills the stand-in host, starts the plug-in, presses its button on an
// order and stops the plug-in.
using Plugin;
using Plugin.App.Services;
using Resto.Front.Api;

var host = new Host();
var anna = new User { Name = "Анна", IsSessionOpen = true };
host.Users.Add(anna);
host.Users.Add(new User { Name = "Борис", IsSessionOpen = true });
host.Users.Add(new User { Name = "Вера", IsSessionOpen = false });
host.Users.Add(new User { Name = "Служебный", Pin = new GeneralConstantsService().IikoUserPin });
host.CurrentUser = anna;
var order = new Order(new OrderItem(), new OrderItem());

var plugin = new EntryPoint();
host.Buttons[0].Press(order);
plugin.Dispose();
