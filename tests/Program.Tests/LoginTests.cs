/*
 * Drives LoginManager.Login through its LoginForm with two users configured. The first attempt
 * enters the boss's password for the selected user and is refused with a message box. The second
 * enters that user's own password and logs in as the dispatcher.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using ZalbeNex.Common;
using ZalbeNex.Core.Login;
using ZalbeNex.Login;
using Xunit;

namespace Program.Tests
{
    public class LoginTests
    {
        [Fact]
        public void AUserIsLetInWithHisPasswordAndNotWithAWrongOne()
        {
            var settings = new LoginManagerSettings { UseLoginManager = true };
            settings.Users.Add(new User { Name = "boss", Password = "chief", AccessRule = UserAccessRule.Boss });
            settings.Users.Add(new User { Name = "dispatcher", Password = "secret", AccessRule = UserAccessRule.Dispatcher });
            // Each LoginForm shown takes the next password, so the two login windows use both in
            // order.
            var passwords = new Queue<string>(new[] { "chief", "secret" });
            var manager = new LoginManager(settings);
            var loggedIn = false;
            using (var dialogs = new Dialogs(form =>
                {
                    if (!(form is LoginForm))
                    {
                        form.Close();
                        return;
                    }
                    var users = (TreeControl)form.Controls.Find("tcUsers", true)[0];
                    // The second node is chosen both times; the assertions expect it to be the
                    // dispatcher.
                    users.SelectedNode = users.Nodes[1];
                    form.Controls.Find("txtPassword", true)[0].Text = passwords.Dequeue();
                    ((Button)form.Controls.Find("btnLogin", true)[0]).PerformClick();
                }))
            {
                // Login runs on an STA thread of its own for at most 90 seconds while the Dialogs
                // thread answers its windows.
                Assert.True(Dialogs.Run(() => loggedIn = manager.Login()));

                // The boss's password is refused for the dispatcher, his own lets him in.
                Assert.Equal(new[] { "LoginForm", "MessageBoxForm", "LoginForm" }, dialogs.Seen);
                Assert.True(loggedIn);
                Assert.Equal("dispatcher", manager.CurrentUserName);
                Assert.Equal(UserAccessRule.Dispatcher, manager.CurrentUserAccessRule);
            }
        }
    }
}
