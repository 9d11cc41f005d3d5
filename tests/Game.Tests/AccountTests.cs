/*
 * Drives the account screens through Session, which runs text commands against the game host and a
 * local account server and returns the rendered screen text that each test asserts on.
 * Registration and name-and-password login start from ServicesEntrancePanel, which
 * OpenServicesEntrance reaches. The user-info, e-mail and password tests first call SignIn and
 * then open UserInfoPanel from the start screen. Requests go to the base in the GAME_SERVER_BASE
 * environment variable, so a test that points it elsewhere must set it back to s.Server.Server
 * before the next request. Results are checked both on screen and in PlayerData.Me's GSystem
 * state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The game's own accounts against the server stand-in, played in-process: the user info, e-mail
	/// and password panels from the start screen's Account button after the channel sign-in, and the
	/// name-and-password panels from ServicesEntrancePanel, which StatementPanel opens off the channels.
	/// </summary>
	public class AccountTests
	{
		/// <summary>
		/// Adds the route to ServicesEntrancePanel on top of ServerSession; each test holds one in
		/// a using block so the session is disposed when the test ends.
		/// </summary>
		sealed class Session : ServerSession
		{
			// Off the channels StatementPanel opens ServicesEntrancePanel where MI opens AndroidLoginPanel.
			public void OpenServicesEntrance()
			{
				// After three seconds of play the channel step has put AndroidLoginPanel up; it is
				// closed and ServicesEntrancePanel is added in its place, and "screen" renders the
				// result.
				Run("wait 3");
				LoadPanel.ClosePanel("AndroidLoginPanel");
				LoadPanel.AddPanel("ServicesEntrancePanel");
				Run("screen");
			}
		}

		[Fact]
		public void AnAccountIsRegisteredThenLogsInByNameAndPassword()
		{
			using (Session s = new Session())
			{
				s.OpenServicesEntrance();
				s.Run("click ServicesEntrancePanel/Register", "type RegisterPanel/NameInputField zhang",
					"type RegisterPanel/PwdInputField secret1");
				// The repeat-password field is still empty, so the form refuses with its
				// input-check message.
				Assert.Contains("请检查输入", s.Run("click RegisterPanel/Button"));
				// With the server out of reach the form answers with a failure, not a hang.
				Environment.SetEnvironmentVariable("GAME_SERVER_BASE", "http://localhost:1");
				// The repeat field is filled only now, so this click passes the form's check and
				// reaches the unreachable base.
				Assert.Contains("Registration failed", s.Run("type RegisterPanel/PwdRepeatInputField secret1", "click RegisterPanel/Button"));
				// Restored before the next click, or the successful registration below would fail
				// the same way.
				Environment.SetEnvironmentVariable("GAME_SERVER_BASE", s.Server.Server);
				Assert.Contains("Registration succeeded", s.Run("type RegisterPanel/PwdRepeatInputField secret1", "click RegisterPanel/Button"));
				s.Run("click ServicesEntrancePanel/Register", "type RegisterPanel/NameInputField zhang",
					"type RegisterPanel/PwdInputField other", "type RegisterPanel/PwdRepeatInputField other");
				// A second registration of the same name is refused with code 10002, even with a
				// different password.
				Assert.Contains("Registration failed: 10002", s.Run("click RegisterPanel/Button"));

				s.Run("click RegisterPanel/Ret", "click ServicesEntrancePanel/Login", "click LoginListPanel/PWLogin", "type LoginPanel/NameInputField zhang");
				Assert.Contains("请检查输入", s.Run("click LoginPanel/Button"));
				// A wrong password shows the LoginFailUI dialog with reason 401; its True button
				// closes the dialog, as the next assert checks.
				string wrong = s.Run("type LoginPanel/PwdInputField secret2", "click LoginPanel/Button");
				Assert.Contains("Desc: \"Login failed\"", wrong);
				Assert.Contains("Reason: \"401\"", wrong);
				Assert.DoesNotContain("LoginFailUI", s.Run("click LoginPanel/LoginFailUI/True"));

				// With the right password LoginPanel closes and AuthPanel opens; GSystem keeps the
				// login ID and the typed password in OldPassWorld.
				string signedIn = s.Run("type LoginPanel/PwdInputField secret1", "click LoginPanel/Button");
				Assert.DoesNotContain("LoginPanel", signedIn);
				Assert.Contains("\nAuthPanel\n", signedIn);
				Assert.Equal("zhang", PlayerData.Me.GetGSystem().LoginCallBack.LoginID);
				Assert.Equal("secret1", PlayerData.Me.GetGSystem().userInformation.OldPassWorld);
			}
		}

		[Fact]
		public void TheUserInfoShowsTheAccountAndBindsAnEmail()
		{
			using (Session s = new Session())
			{
				s.SignIn();
				string info = s.Run("click StartUIPanel/StartUI/FunctionBtn/AccountInfo");
				// An account with no e-mail shows its LocalUid as the name, a masked password, and
				// "Not bound" in the e-mail field.
				Assert.Contains("NameInputField [field \"" + AndroidJavaObject.LocalUid + "\"]", info);
				Assert.Contains("PwdInputField [field \"Z********\"]", info);
				Assert.Contains("PwdRepeatInputField [field \"Not bound\"]", info);

				s.Run("click UserInfoPanel/EmailBtn", "type BindingsEmailPanel/EmailInputField zhang.example.com");
				// An address without an @ gets the input-check message.
				Assert.Contains("请检查输入", s.Run("click BindingsEmailPanel/Button"));
				string bound = s.Run("type BindingsEmailPanel/EmailInputField zhang@example.com", "click BindingsEmailPanel/Button");
				Assert.Contains("Your e-mail has been bound.", bound);
				Assert.Contains("PwdRepeatInputField [field \"zhang@example.com\"]", bound);
				// Confirming the hint closes the binding panel as well.
				Assert.DoesNotContain("BindingsEmailPanel", s.Run("click ServiceActiveHintPanel/Button"));
				Assert.Contains("An e-mail is already bound to this account.", s.Run("click UserInfoPanel/EmailBtn"));

				// Off the service system the Account button shows the plain account panel.
				PlayerData.Me.IsOpenServiceSystem = false;
				// Ret is clicked first so that the Account button is pressed again with the flag
				// off; that path shows LocalUid as a plain ID.
				Assert.Contains("ID: \"" + AndroidJavaObject.LocalUid + "\"", s.Run("click UserInfoPanel/Ret", "click StartUIPanel/StartUI/FunctionBtn/AccountInfo"));
			}
		}

		[Fact]
		public void APasswordFoundByEmailIsChangedAndTheNewOneLogsIn()
		{
			using (Session s = new Session())
			{
				s.SignIn();
				// An e-mail is bound first, because the recovery below looks the account up by its
				// e-mail.
				s.Run("click StartUIPanel/StartUI/FunctionBtn/AccountInfo", "click UserInfoPanel/EmailBtn",
					"type BindingsEmailPanel/EmailInputField zhang@example.com", "click BindingsEmailPanel/Button", "click ServiceActiveHintPanel/Button",
					"click UserInfoPanel/CodeBtn", "click CodePanel/FindCodeBtn", "type FindPwdByEmailPanel/EmailInputField li@example.com");
				Assert.Contains("no account with this e-mail", s.Run("click FindPwdByEmailPanel/Button"));
				Assert.Contains("A new password has been sent to your e-mail.",
					s.Run("click ShowHintInfoPanel/Button", "type FindPwdByEmailPanel/EmailInputField zhang@example.com", "click FindPwdByEmailPanel/Button"));
				// The server writes each mail as a text file named after the address under
				// ServerData/outbox; the new password follows the 14-character label "New
				// password: " and is trimmed of trailing whitespace.
				string mail = File.ReadAllText(Path.Combine(s.Server.ServerData, "outbox", "zhang@example.com.txt"));
				string mailed = mail.Substring(mail.IndexOf("New password: ") + 14).Trim();

				s.Run("click ServiceActiveHintPanel/Button", "click CodePanel/ResetCodeBtn", "type ResetCodePanel/NameInputField guess",
					"type ResetCodePanel/PwdInputField newpass1", "type ResetCodePanel/PwdRepeatInputField newpass1");
				// NameInputField takes the current password here, so a wrong guess fails the
				// change and typing the mailed one succeeds.
				Assert.Contains("Password change failed", s.Run("click ResetCodePanel/TrueBtn"));
				Assert.Contains("Your password has been changed.", s.Run("click ShowHintInfoPanel/Button", "type ResetCodePanel/NameInputField " + mailed, "click ResetCodePanel/TrueBtn"));

				// LoginPanel is opened directly. After the change the mailed password gives 401,
				// and only the new one signs in.
				LoadPanel.AddPanel("LoginPanel");
				s.Run("type LoginPanel/NameInputField zhang@example.com", "type LoginPanel/PwdInputField " + mailed);
				Assert.Contains("Reason: \"401\"", s.Run("click LoginPanel/Button"));
				Assert.DoesNotContain("LoginPanel", s.Run("click LoginPanel/LoginFailUI/True", "type LoginPanel/PwdInputField newpass1", "click LoginPanel/Button"));
				// Signing in by e-mail records bindingType 6.
				Assert.Equal(6, PlayerData.Me.GetGSystem().userInformation.bindingType);
			}
		}

		[Fact]
		public void TheOtherWaySignsInTheWeChatAccount()
		{
			using (Session s = new Session())
			{
				s.OpenServicesEntrance();
				s.Run("click ServicesEntrancePanel/Login", "click LoginListPanel/PWLogin", "click LoginPanel/OtherLoginWay");
				// Clicking WX only shows the waiting hint; the sign-in completes when the SDK's
				// message arrives.
				Assert.Contains("Desc: \"Logging in...\"", s.Run("click OtherLoginWayPanel/LoginWay/WX"));
				// The WeChat SDK's answer, as its Java side sends it: "openid|access_token".
				GameObject.Find("WXAPI").SendMessage("ServicesLogin", AndroidJavaObject.LocalOpenId + "|" + AndroidJavaObject.LocalToken);
				// One second of play lets the sign-in started by that message finish.
				string signedIn = s.Run("wait 1");
				Assert.DoesNotContain("OtherLoginWayPanel", signedIn);
				Assert.Contains("\nAuthPanel\n", signedIn);
				// The WX path records bindingType 3, unlike the e-mail path.
				Assert.Equal(3, PlayerData.Me.GetGSystem().userInformation.bindingType);

				// The name and ID number are filled in and the agreement accepted to reach the
				// start screen, where the account panel shows LocalOpenId as the name.
				s.Run("type AuthPanel/NameInputField Zhang San", "type AuthPanel/IdNoInputField 110101199001011237", "click AuthPanel/Button",
					"click StartUIPanel/AgreementUI/True");
				Assert.Contains("NameInputField [field \"" + AndroidJavaObject.LocalOpenId + "\"]", s.Run("click StartUIPanel/StartUI/FunctionBtn/AccountInfo"));
			}
		}
	}
}
