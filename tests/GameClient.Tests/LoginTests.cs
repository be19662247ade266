/*
 * Walks the login screen through account login, registration, phone sign-up, password reset and
 * third-party sign-in, checking which frames reach the test server, which panels show and what
 * ActorManager holds after server pushes. Start waits for the Login scene before any command, and
 * a prefs directory passed on lets a second Game see what a first one saved. Several tests press
 * submit before every field is filled and then count frames, checking that an incomplete form
 * sends nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace GameClient.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// The trailing comma keeps the cmd 1 prefix from also matching cmd 10 to 19.
        /// </summary>
        private const string LoginCmd = "{\"cmd\":1,", PhoneAuthCmd = "{\"cmd\":22,", AuthCodeCmd = "{\"cmd\":23,";

        /// <summary>
        /// With null prefs the directory is left to Game.
        /// </summary>
        private static Game Start(string prefs = null)
        {
            var game = new Game(prefs);
            game.UntilScreen("scene: Login");
            return game;
        }

        /// <summary>
        /// Counts frames containing every part; with no parts, All is true and every frame counts.
        /// </summary>
        private static int Sent(Game game, params string[] parts) => game.Server.Frames.Count(f => parts.All(f.Contains));

        /// <summary>
        /// Null until a login answer arrives, which the failed-login test relies on.
        /// </summary>
        private static object Actor(Game game) => Game.Get(game.Singleton("ActorManager"), "mActorInfo");

        /// <summary>
        /// Paths are relative to UILogin.
        /// </summary>
        private static bool Shown(Game game, string path) => game.Find("UILogin/" + path) != null;

        [Fact]
        public void AccountLoginSendsNameAndPasswordAndTheAnswerBringsTheLobby()
        {
            using var game = Start();
            game.Cmd("type UILogin/mLoginObj/mLoginUsernameInputField alice");
            // Clicking with only a name sends nothing; the count below allows just the one frame
            // from the second click.
            game.Cmd("click UILogin/mLoginObj/mLoginAccountButton");
            game.Cmd("type UILogin/mLoginObj/mLoginPasswordInputField pw1");
            game.Cmd("click UILogin/mLoginObj/mLoginAccountButton");
            game.UntilSent(LoginCmd, "\"account\":\"alice\"", "\"password\":\"pw1\"");
            Assert.Equal(1, Sent(game, LoginCmd));

            // The login answer stores the id and card count on the actor.
            game.LogIn("alice", "1001", 12);
            Assert.Equal("1001", Game.Get(Actor(game), "mUserID"));
            Assert.Equal(12, Game.Get(Actor(game), "mCard"));
        }

        [Fact]
        public void AFailedLoginIsLoggedAndStaysOnLogin()
        {
            using var game = Start();
            game.Push("{\"cmd\":1,\"body\":{\"result\":false,\"errmsg\":\"bad password\"}}");
            game.UntilLog("Login Account Failed !!! Error Msg : bad password");
            // Waits half a second so a delayed scene change would show.
            game.Frames(0.5f);
            Assert.StartsWith("scene: Login", game.Screen());
            Assert.Null(Actor(game));
        }

        [Fact]
        public void KeptAccountFillsBothPanelsAndTheSignInPanelLogsIn()
        {
            string prefs;
            using (var first = Start())
            {
                prefs = first.PrefsDir;
                first.Cmd("type UILogin/mLoginObj/mLoginUsernameInputField alice");
                first.Cmd("type UILogin/mLoginObj/mLoginPasswordInputField pw1");
                first.Cmd("click UILogin/mLoginObj/mLoginAccountButton");
                // The name is kept once a login is sent, before any answer arrives.
                first.UntilSent(LoginCmd, "alice");
            }
            using var game = Start(prefs);
            // The kept name refills the account panel, and the sign-in canvas stays hidden.
            Assert.Contains("UILogin/mLoginObj/mLoginUsernameInputField  input=\"alice\"", game.Screen());
            Assert.False(Shown(game, "mLoginCanvas"));
            game.Cmd("click UILogin/mLoginObj/mSelfLoginButton");
            Assert.Contains("UILogin/mLoginCanvas/mAccountText  input=\"alice\"", game.Screen());
            Assert.Contains("UILogin/mLoginCanvas/mPasswordText  input=\"\"", game.Screen());
            // Only the name is saved; the password never reaches PlayerPrefs.json.
            Assert.DoesNotContain("pw1", System.IO.File.ReadAllText(System.IO.Path.Combine(prefs, "PlayerPrefs.json")));
            game.Cmd("type UILogin/mLoginCanvas/mAccountText bob");
            game.Cmd("type UILogin/mLoginCanvas/mPasswordText pw2");
            game.Cmd("click UILogin/mLoginCanvas/mSignButton");
            game.UntilSent(LoginCmd, "\"account\":\"bob\"", "\"password\":\"pw2\"");
        }

        [Fact]
        public void RegisterSendsTheAccountAndATrueAnswerLogsInWithIt()
        {
            using var game = Start();
            game.Cmd("click UILogin/mLoginObj/mSelfLoginButton");
            game.Cmd("click UILogin/mLoginObj/mRegisterButton");
            // Register hides the sign-in canvas.
            Assert.False(Shown(game, "mLoginCanvas"));
            game.Cmd("type UILogin/mRegisterCanvas/mRegisterUsernameInputField carol");
            game.Cmd("type UILogin/mRegisterCanvas/mRegisterPasswordInputField pw3");
            game.Cmd("click UILogin/mRegisterCanvas/mRegisterAccountButton");
            game.UntilSent("{\"cmd\":2,", "\"account\":\"carol\"", "\"password\":\"pw3\"");
            // A true register answer logs in with the same name and password, and the password is
            // not saved.
            game.Push("{\"cmd\":2,\"body\":{\"result\":true}}");
            game.UntilSent(LoginCmd, "\"account\":\"carol\"", "\"password\":\"pw3\"");
            Assert.DoesNotContain("pw3", System.IO.File.ReadAllText(System.IO.Path.Combine(game.PrefsDir, "PlayerPrefs.json")));
            game.Cmd("click UILogin/mRegisterCanvas/mRegisterBackButton");
            Assert.False(Shown(game, "mRegisterCanvas"));
        }

        [Fact]
        public void AFailedRegisterSendsNoLogin()
        {
            using var game = Start();
            game.Cmd("click UILogin/mLoginObj/mRegisterButton");
            game.Cmd("type UILogin/mRegisterCanvas/mRegisterUsernameInputField carol");
            // Clicking without a password sends nothing; the count below expects exactly one cmd 2
            // frame.
            game.Cmd("click UILogin/mRegisterCanvas/mRegisterAccountButton");
            game.Cmd("type UILogin/mRegisterCanvas/mRegisterPasswordInputField pw3");
            game.Cmd("click UILogin/mRegisterCanvas/mRegisterAccountButton");
            game.UntilSent("{\"cmd\":2,", "carol");
            game.Push("{\"cmd\":2,\"body\":{\"result\":false}}");
            game.UntilLog("Register Account Failed");
            Assert.Equal(1, Sent(game, "{\"cmd\":2,"));
            // A false register answer must send no login.
            Assert.Equal(0, Sent(game, LoginCmd));
        }

        [Fact]
        public void PhoneSignUpSendsTheNicknameAndTheAuthAnswerLogsIn()
        {
            using var game = Start();
            game.Cmd("click UILogin/mLoginObj/mLoginButton");
            Assert.Null(game.Find("mLoginUsernameInputField"));
            game.Cmd("type UILogin/mUICreateAccount/mNuberInputField 9876543210");
            game.Cmd("click UILogin/mUICreateAccount/mGetButton");
            // The code request is expected to carry country code 91 beside the typed number.
            game.UntilSent(AuthCodeCmd, "\"countryCode\":\"91\"", "\"phoneNum\":\"9876543210\"");
            // Next hides the number step and leads to the detail step.
            game.Cmd("click UILogin/mUICreateAccount/mNextButton");
            Assert.False(Shown(game, "mUICreateAccount"));
            game.Cmd("type UILogin/mUICreateAccountDetail/mCodeInputField 1234");
            game.Cmd("type UILogin/mUICreateAccountDetail/mNickNameInputField Dave");
            game.Cmd("type UILogin/mUICreateAccountDetail/mPasswordInputField pw4");
            game.Cmd("click UILogin/mUICreateAccountDetail/mOkButton");
            game.UntilSent(PhoneAuthCmd, "\"authCode\":\"1234\"", "\"nickName\":\"Dave\"", "\"phoneNum\":\"9876543210\"", "\"passwd\":\"pw4\"");
            // The login uses the account from the answer, not the nickname, together with the
            // typed password.
            game.Push("{\"cmd\":22,\"body\":{\"result\":true,\"account\":\"dave01\"}}");
            game.UntilSent(LoginCmd, "\"account\":\"dave01\"", "\"password\":\"pw4\"");
            game.Cmd("click UILogin/mUICreateAccountDetail/mReturnButton");
            Assert.False(Shown(game, "mUICreateAccountDetail"));
            Assert.True(Shown(game, "mLoginObj"));
        }

        [Fact]
        public void PhoneSignUpNeedsANumberAndEveryFieldAndReturnsToLogin()
        {
            using var game = Start();
            game.Cmd("click UILogin/mLoginObj/mLoginButton");
            // With no number typed, Next must not open the detail step; Return goes back to the
            // login panel.
            game.Cmd("click UILogin/mUICreateAccount/mNextButton");
            Assert.False(Shown(game, "mUICreateAccountDetail"));
            game.Cmd("click UILogin/mUICreateAccount/mReturnButton");
            Assert.False(Shown(game, "mUICreateAccount"));
            Assert.True(Shown(game, "mLoginObj"));

            game.Cmd("click UILogin/mLoginObj/mLoginButton");
            game.Cmd("type UILogin/mUICreateAccount/mNuberInputField 555");
            game.Cmd("click UILogin/mUICreateAccount/mNextButton");
            game.Cmd("type UILogin/mUICreateAccountDetail/mCodeInputField 1");
            game.Cmd("type UILogin/mUICreateAccountDetail/mPasswordInputField pw");
            // OK without a nickname sends nothing, so only the later click produces the single cmd
            // 22 frame.
            game.Cmd("click UILogin/mUICreateAccountDetail/mOkButton");
            game.Cmd("type UILogin/mUICreateAccountDetail/mNickNameInputField N");
            game.Cmd("click UILogin/mUICreateAccountDetail/mOkButton");
            game.UntilSent(PhoneAuthCmd, "\"phoneNum\":\"555\"", "\"nickName\":\"N\"");
            Assert.Equal(1, Sent(game, PhoneAuthCmd));
            // A false answer must send no login, even after a short wait.
            game.Push("{\"cmd\":22,\"body\":{\"result\":false}}");
            game.Frames(0.3f);
            Assert.Equal(0, Sent(game, LoginCmd));
        }

        [Fact]
        public void PasswordResetSendsTheCodeRequestAndAuthOnceAllThreeAreFilled()
        {
            using var game = Start();
            game.Cmd("click UILogin/mLoginObj/mRequestPassword");
            // The reset panel replaces the login panel.
            Assert.False(Shown(game, "mLoginObj"));
            game.Cmd("type UILogin/mUIRequestPassword/mNuberInputField 12345");
            game.Cmd("click UILogin/mUIRequestPassword/mGetButton");
            game.UntilSent(AuthCodeCmd, "\"phoneNum\":\"12345\"");
            game.Cmd("type UILogin/mUIRequestPassword/mCodeInputField 42");
            // OK with the new password still empty sends nothing.
            game.Cmd("click UILogin/mUIRequestPassword/mOkButton");
            game.Cmd("type UILogin/mUIRequestPassword/mPasswordInputField new1");
            game.Cmd("click UILogin/mUIRequestPassword/mOkButton");
            // The reset goes through the same cmd 22 frame as sign-up, with an empty nickname.
            game.UntilSent(PhoneAuthCmd, "\"authCode\":\"42\"", "\"nickName\":\"\"", "\"phoneNum\":\"12345\"", "\"passwd\":\"new1\"");
            Assert.Equal(1, Sent(game, PhoneAuthCmd));
            game.Cmd("click UILogin/mUIRequestPassword/mReturnButton");
            Assert.False(Shown(game, "mUIRequestPassword"));
            Assert.True(Shown(game, "mLoginObj"));
        }

        [Fact]
        public void FacebookLoginSendsTheJavaAnswerOnTheFacebookChannel()
        {
            using var game = Start();
            // The Facebook login is initialised during startup.
            Assert.Contains(game.Logs, l => l.StartsWith("java: ") && l.Contains("FacebookLogin.Init()"));
            // mWeChatButton starts the Facebook login here.
            game.Cmd("click UILogin/mLoginObj/mWeChatButton");
            game.UntilLog("FacebookLogin.login()");
            // The callback takes comma-separated fields: the first is ignored, the second becomes
            // openid and the third accesstoken, sent on channel 1.
            game.Cmd("send UILogin OnFacebookAuthCallback x,ID42,TOKEN42");
            game.UntilSent(LoginCmd, "\"openid\":\"ID42\"", "\"accesstoken\":\"TOKEN42\"", "\"channel\":1");
        }

        [Fact]
        public void WeChatAnswerGetsTheTokenAndSendsItOnTheWeChatChannel()
        {
            using var game = Start();
            // By the expectations, code CODE7 yields openid-CODE7 and token-CODE7, which are sent
            // on channel 0.
            game.Cmd("send UILogin OnWxAuthCallback x,CODE7");
            game.UntilSent(LoginCmd, "\"openid\":\"openid-CODE7\"", "\"accesstoken\":\"token-CODE7\"", "\"channel\":0");
        }

        [Fact]
        public void AgreementOpensAndClosesAndTheCheckBoxSwaps()
        {
            using var game = Start();
            game.Cmd("click UILogin/mLoginObj/mUserProtoButton");
            game.Cmd("click UILogin/mUserProtoCanvas/mUserProtoCloseButton");
            Assert.False(Shown(game, "mUserProtoCanvas"));
            // The check and uncheck buttons swap, so only one of them is shown at a time.
            game.Cmd("click UILogin/mLoginObj/mCheckButton");
            Assert.False(Shown(game, "mLoginObj/mCheckButton"));
            game.Cmd("click UILogin/mLoginObj/mUnCheckButton");
            Assert.True(Shown(game, "mLoginObj/mCheckButton"));
            Assert.False(Shown(game, "mLoginObj/mUnCheckButton"));
        }

        [Fact]
        public void ServerPushesAfterLoginUpdateTheActor()
        {
            using var game = new Game();
            game.LogIn(cards: 10);
            // Each list collects the events raised under that id.
            List<object> refreshed = game.Subscribe(130), curRoom = game.Subscribe(99);
            object actor = Actor(game);
            string games = "{\"cmd\":3,\"body\":{\"gamelist\":[{\"gameid\":\"1\",\"name\":\"a\"},{\"gameid\":\"2\",\"name\":\"b\"}]}}";
            game.Push(games);
            // The game list is sent twice but must still hold two entries, so each push replaces
            // the list.
            game.Push(games);
            game.Push("{\"cmd\":4,\"body\":{\"serverlist\":[{\"id\":\"s1\",\"host\":\"h\",\"port\":1}]}}");
            // chgType 1 adds chgVal to the room cards: 10 plus 5 gives 15.
            game.Push("{\"cmd\":6,\"body\":{\"chgType\":1,\"chgVal\":5}}");
            game.Push("{\"cmd\":6,\"body\":{\"chgType\":2,\"chgVal\":7}}");
            game.Until(() => (int)Game.Get(actor, "mCard") == 15, "room cards 15");
            Assert.Equal(2, ((System.Collections.IList)Game.Get(actor, "mGameList")).Count);
            Assert.Single((System.Collections.IList)Game.Get(actor, "mServerList"));

            // cmd 8 sets the cards outright to 3 and the VIP time to 77, and each of the two
            // events must fire exactly once.
            game.Push("{\"cmd\":8,\"body\":{\"roomcard\":3,\"viptime\":77}}");
            game.Push("{\"cmd\":5,\"body\":{\"existroom\":true,\"roomlist\":[]}}");
            game.Until(() => refreshed.Count == 1 && curRoom.Count == 1, "both events");
            Assert.Equal(3, Game.Get(actor, "mCard"));
            Assert.Equal(77, Game.Get(actor, "mVipTime"));
            // The cmd 5 body is kept on ActorManager as the current room.
            Assert.True((bool)Game.Get(Game.Get(game.Singleton("ActorManager"), "mCurRoomBody"), "existroom"));
        }
    }
}
