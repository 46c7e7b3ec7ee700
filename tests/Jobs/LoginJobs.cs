/*
 * Covers the login scene: account and guest login, registration refusals, saved credentials across
 * a restart, and choosing a nickname for a new role. Each test drives the login and register
 * panels with click and type commands. It then checks the result label, the screen and the lines
 * in S.Logs. L, R and Role hold the paths of the login plane, the register plane and the nickname
 * panel.
 */
using System.Linq;
using Player;
using Xunit;

namespace Tests.Jobs
{
    public class LoginJobs : JobBase
    {
        const string L = "Login/LoginPlane/", R = "Login/RegisterPlane/", Role = "CanvasFront/NicknamePlane/Macth/";

        [Fact]
        public void AccountLoginReachesLobby()
        {
            Account("miner01", "secret01");
            Run(2);
            // A wrong password gets a refusal in Login/Result. The correct one reaches the
            // nickname panel with ButtonWORK behind it, and a heroLogin line for the account is
            // logged.
            Do("type " + L + "UserName miner01", "type " + L + "Password wrong123", "click " + L + "ButtonLogin");
            UntilShows("Login/Result \"用户名密码不正确\"");
            Do("type " + L + "Password secret01", "click " + L + "ButtonLogin");
            UntilShows(Role + "BtnOk", 15);
            Assert.Contains("CanvasFront/ButtonWORK [button]", Screen);
            Until(() => S.Logs.ToArray().Any(l => l.StartsWith("/gamelog/common/heroLogin?roleUid=miner01")), 5, "log");
        }

        [Fact]
        public void RegisterAndItsRefusals()
        {
            Account("taken01", "secret01");
            Run(2);
            // Console output is captured so that the logged answer lines starting with a state
            // object can be counted at the end.
            var answers = new System.IO.StringWriter();
            var console = System.Console.Out;
            System.Console.SetOut(answers);
            // An empty username and mismatched passwords are refused on screen. The taken name and
            // the new name each produce one logged answer, which gives the two lines counted
            // below.
            Do("click " + L + "ButtonRegister", "click " + R + "ButtonBack", "click " + L + "ButtonRegister", "click " + R + "ButtonRegister");
            Assert.Contains("Login/Result \"用户名不能为空\"", Screen);
            Do("type " + R + "UserName newbie01", "type " + R + "Password secret01", "type " + R + "PasswordAgain secret02", "click " + R + "ButtonRegister");
            Assert.Contains("Login/Result \"两次密码输入不一致\"", Screen);
            Do("type " + R + "UserName taken01", "type " + R + "PasswordAgain secret01", "click " + R + "ButtonRegister");
            UntilShows("Login/Result \"用户已存在\"");
            Do("type " + R + "UserName newbie01", "click " + R + "ButtonRegister");
            // A successful registration returns to the login plane with the new name and password
            // already filled in.
            Until(() => Commands.Lookup("Login/LoginPlane").activeSelf, 10, "login plane");
            Assert.False(Commands.Lookup("Login/RegisterPlane").activeSelf);
            Assert.Equal("newbie01", Ui<UnityEngine.UI.InputField>(L + "UserName").text);
            Assert.Equal("secret01", Ui<UnityEngine.UI.InputField>(L + "Password").text);
            Until(() => S.Logs.ToArray().Any(l => l.Contains("register?accountId=newbie01")), 5, "register log");
            Run(1);
            System.Console.SetOut(console);
            Assert.Equal(2, answers.ToString().Split("\n").Count(l => l.StartsWith("[Log] {\"state\":")));
        }

        [Fact]
        public void GuestLogin()
        {
            // The TapTap login plane is absent after one second of running and present after two.
            Run(1);
            Assert.DoesNotContain("TapTapLoginPlane", Screen);
            Run(1);
            Assert.Contains("Login/TapTapLoginPlane/ButtonLogin [button]", Screen);
            Do("click Login/TapTapLoginPlane/ButtonLogin");
            UntilShows(Role + "BtnOk", 15);
            Until(() => S.Logs.ToArray().Any(l => l.StartsWith("/gamelog/common/register?accountId=guest")), 5, "log");
            Until(() => S.Logs.ToArray().Any(l => l.StartsWith("/gamelog/common/heroLogin?roleUid=guest")), 5, "log");
        }

        [Fact]
        public void SavedLoginFillsFieldsAtNextStart()
        {
            // The same state file is passed to Serve before and after S.Stop, so the guest made in
            // the first run still exists after the client restarts.
            string state = System.IO.Path.Combine(Dir, "server-state.json");
            S.Stop();
            Serve(state);
            Guest("Saver1");
            S.Stop();
            Serve(state);
            Restart();
            Run(2);
            Assert.StartsWith("guest", Ui<UnityEngine.UI.InputField>(L + "UserName").text);
            // The saved guest name and its eight-character password are filled back in. Logging in
            // must reach the saved role without a new register line.
            Assert.Equal(8, Ui<UnityEngine.UI.InputField>(L + "Password").text.Length);
            Do("click Login/TapTapLoginPlane/ButtonLogin");
            UntilShows("CanvasFront/Name \"Saver1\"", 15);
            Assert.DoesNotContain(S.Logs.ToArray(), l => l.Contains("/register?"));
        }

        [Fact]
        public void CreateRoleOnFirstLogin()
        {
            Guest("Taken");
            Restart();
            // Single throws unless Dir holds exactly one file. After the file is deleted, the next
            // Guest call lands on the nickname panel for a new role.
            System.IO.File.Delete(System.IO.Directory.GetFiles(Dir).Single());
            Guest();
            Do("click " + Role + "BtnOk");
            Assert.Contains("\" 昵称不能为空 !!!\"", Screen);
            // The text typed after the path starts with a space and is refused. Taken belongs to
            // the first guest, so that name is refused as existing and the panel stays open.
            Do("type " + Role + "Nickname  Bob", "click " + Role + "BtnOk");
            Assert.Contains("\"不能以空格开头或者空格结尾\"", Screen);
            Do("type " + Role + "Nickname Taken", "click " + Role + "BtnOk");
            UntilShows("\"名字已存在\"");
            Assert.Contains(Role + "BtnOk", Screen);
            Do("type " + Role + "Nickname Fresh", "click " + Role + "BtnOk");
            UntilShows("CanvasFront/Name \"Fresh\"");
            Assert.DoesNotContain("NicknamePlane", Screen);
            Assert.Contains("CanvasFront/NoticePlane/Notice/ButtonClose", Screen);
        }
    }
}
