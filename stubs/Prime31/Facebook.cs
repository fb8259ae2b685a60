// Stand-in for Prime31's Facebook plug-in (FacebookCombo, Facebook, FacebookManager). A sign-in
// service is not rebuilt: the user is the one the setting FACEBOOK_USER_ID names, and a login
// opens a session only while it is set. The open session and the posts are kept in Facebook.txt
// ("session=<user id>", "post<N>=<bytes> bytes, message \"<message>\"" a line) in persistentDataPath.
// Answers arrive on the next frame, as the plug-in's callbacks do. Written from the game's calls;
// not the plug-in's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {

	public class FacebookMeResult {
		public string id;
	}

	public static class FacebookManager {
		public static event Action sessionOpenedEvent;

		static FacebookManager() { Engine.resetHooks += () => sessionOpenedEvent = null; }

		internal static void SessionOpened() { if (sessionOpenedEvent != null) sessionOpenedEvent(); }
	}

	public static class FacebookCombo {
		internal const string file = "Facebook.txt";
		internal static string UserId { get { return Environment.GetEnvironmentVariable("FACEBOOK_USER_ID"); } }

		public static void init() { Debug.output("Facebook: init"); }

		/// <summary>True while a session opened for the user the setting names.</summary>
		public static bool isSessionValid() {
			string user;
			return !string.IsNullOrEmpty(UserId) && PlayerPrefs.Read(file).TryGetValue("session", out user) && user == UserId;
		}

		public static void loginWithPublishPermissions(string[] permissions) {
			Debug.output("Facebook: login asking " + string.Join(", ", permissions));
			if (string.IsNullOrEmpty(UserId)) return;
			PlayerPrefs.Write(file, "session", UserId);
			Engine.Later(1, FacebookManager.SessionOpened);
		}
	}

	public class Facebook {
		public static readonly Facebook instance = new Facebook();

		public void getMe(Action<string, FacebookMeResult> completionHandler) {
			Debug.output("Facebook: get me");
			bool open = FacebookCombo.isSessionValid();
			FacebookMeResult me = open ? new FacebookMeResult { id = FacebookCombo.UserId } : null;
			Engine.Later(1, () => completionHandler(open ? null : "no open session", me));
		}

		/// <summary>Records the post; answers its id, or an error without a session.</summary>
		public void postImage(byte[] image, string message, Action<string, object> completionHandler) {
			Debug.output("Facebook: post image");
			bool open = FacebookCombo.isSessionValid();
			string id = null;
			if (open) {
				Dictionary<string, string> saved = PlayerPrefs.Read(FacebookCombo.file);
				int n = 1;
				while (saved.ContainsKey("post" + n)) n++;
				PlayerPrefs.Write(FacebookCombo.file, "post" + n, image.Length + " bytes, message \"" + message + "\"");
				id = FacebookCombo.UserId + "_" + n;
			}
			Engine.Later(1, () => completionHandler(open ? null : "no open session", id));
		}

		/// <summary>Answers a blank texture (the picture is not fetched).</summary>
		public void fetchProfileImageForUserId(string userId, Action<Texture2D> completionHandler) {
			Debug.output("Facebook: fetch profile image of " + userId);
			Engine.Later(1, () => completionHandler(new Texture2D(50, 50) { name = userId }));
		}
	}
}
