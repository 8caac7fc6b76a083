/*
 * Defines serializable data holders for errors, chat messages and message targets, plus a sealed
 * observer that declares one private callback per chat and voice operation. The data classes only
 * carry public fields, and Unity's serializer can include these because of [Serializable]. In the
 * shown code every observer callback has an empty body, so the shown code fixes only their
 * signatures.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace drarevik {
	/// <summary>
	/// Pairs an error code with free text and the source location (line, function, filename) the
	/// error is reported against.
	/// </summary>
	[Serializable]
	public class GLError {
		public GLErrorCode Code;
		public string Detail;
		public string Description;
		public int Line;
		public string Function;
		public string Filename;
	}

	/// <summary>
	/// One message record whose Sender and Receiver are full GLTarget objects rather than plain
	/// account strings.
	/// </summary>
	[Serializable]
	public class GLMessage {
		public GLMessageType Type;
		public GLMessageStatus Status;
		public GLTarget Sender;
		public GLTarget Receiver;
		public uint Id;
		public ulong Date;
		public string Text;
		public string ExtraText;
		public int Duration;
		public string Url;
		public string File;
	}

	[Serializable]
	public class GLTarget {
		public GLTargetType Type;
		public string Account;
		public string Avatar;
		public string Nickname;
		public string ExtraInfo;

		/// <summary>
		/// Leaves Type at the enum's default value and every string null.
		/// </summary>
		public GLTarget() {}

		/// <summary>
		/// Always sets Type to User, so a channel target needs the two-argument constructor.
		/// </summary>
		public GLTarget(string account) {
			Type = GLTargetType.User;
			Account = account;
		}

		public GLTarget(GLTargetType type, string account) {
			Type = type;
			Account = account;
		}
	}

	/// <summary>
	/// OnDownloadVoice, OnPlayStart, OnPlaying and OnPlayStop are overloaded: one form takes a
	/// GLMessage, the other a file or url string.
	/// </summary>
	public sealed class GLObserver {
		private void OnLogin(GLTarget user, GLError error) {
		}
		private void OnLogout(GLError error) { 
		}
		private void OnGetPermanentChannels(uint pageIndex, 
			List<GLTarget> channels, GLError error) {
		}
		private void OnJoinChannel(GLTarget channel, GLError error) { 
		}
		private void OnLeaveChannel(GLTarget channel, GLError error) { 
		}
		private void OnGetChannelMemberList(GLTarget channel, 
			uint pageIndex, uint total, List<string> members, GLError error) {
		}
		private void OnGetHistoryMessageList(GLTarget target, uint count, GLError error) { 
		}
		private void OnSendMessage(GLMessage message, GLError error) {
		}
		private void OnReceiveMessage(GLMessage message) {
		}
		private void OnStartRecord(GLError error) { 
		}
		private void OnRecording(float volume, uint duration) { 
		}
		private void OnStopRecord(string file, string voiceContent, uint duration, 
			GLError error) {
		}
		private void OnUploadVoice(string file, string url, GLError error) { 
		}
		private void OnDownloadVoice(string url, string file, GLError error) { 
		}
		private void OnDownloadVoice(GLMessage message, GLError error) { 
		}
		private void OnPlayStart(GLMessage message, GLError error) { 
		}
		private void OnPlaying(GLMessage message, uint duration) { 
		}
		private void OnPlayStop(GLMessage message) { 
		}
		private void OnPlayStart(string file, GLError error) { 
		}
		private void OnPlaying(string file, uint duration) { 
		}
		private void OnPlayStop(string file) { 
		}
	}
}
