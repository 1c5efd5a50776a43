// Stand-in for Google Play Games' saved games API: saves are kept in memory by name.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }

	public enum SavedGameRequestStatus { Success, TimeoutError, InternalError, AuthenticationError, BadInputError }

	public enum SelectUIStatus { SavedGameSelected, UserClosedUI, InternalError, TimeoutError, AuthenticationError, BadInputError }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		string Description { get; }
	}

	public class SavedGameMetadataUpdate
	{
		public class Builder
		{
			/// <summary>
			/// Build gives an empty update here; the real builder also takes a new description,
			/// cover image and played time, which this stub lacks.
			/// </summary>
			public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate(); }
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);
	}

	class SavedGameClient : ISavedGameClient
	{
		class Metadata : ISavedGameMetadata
		{
			public string Filename { get; set; }
			/// <summary>
			/// Always empty here, while the real metadata carries the save's stored description.
			/// </summary>
			public string Description { get { return ""; } }
		}

		readonly ILocalUser user;
		readonly Dictionary<string, byte[]> saves = new Dictionary<string, byte[]>();

		internal SavedGameClient(ILocalUser user) { this.user = user; }

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			callback(user.authenticated ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError, new Metadata { Filename = filename });
		}

		/// <summary>
		/// Stores the data and reports Success even when signed out or when the same metadata is
		/// committed twice; the real client needs open metadata and closes it on commit.
		/// </summary>
		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			saves[metadata.Filename] = (byte[])updatedBinaryData.Clone();
			Debug.Log("Play Games: saved game " + metadata.Filename + " stored (" + updatedBinaryData.Length + " bytes)");
			callback(SavedGameRequestStatus.Success, metadata);
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			saves.TryGetValue(metadata.Filename, out byte[] data);
			completedCallback(SavedGameRequestStatus.Success, data == null ? null : (byte[])data.Clone());
		}

		public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
		{
			// The callback is never called here, so a caller waiting on a choice never hears back;
			// Play Games calls back with the chosen save or UserClosedUI.
			Debug.Log("Play Games: saved game picker \"" + uiTitle + "\" (" + string.Join(", ", saves.Keys) + ")");
		}
	}
}
