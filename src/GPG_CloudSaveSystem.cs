/*
 * Saves and loads player progress through Google Play Games saved games under one fixed save name.
 * A lazily created singleton opens that save with automatic conflict resolution that keeps the
 * longest playtime. The shared m_saving flag tells the single SavedGameOpened callback which path
 * to take: either it commits PlayerData's bytes, or it reads the stored bytes and gives them to
 * PlayerData.processSavedBytes. showUI opens the platform's saved-game picker.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Text;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class GPG_CloudSaveSystem {
	
	
	private static GPG_CloudSaveSystem _instance;
	private string saveString = "THIS IS THE SAVE DATA";
	
	static string m_saveName="good_dogs_dev";
	
	/// <summary>
	/// Each open request sets this just before it starts and the callback reads it later, so
	/// starting a load while a save is still opening (or the reverse) changes which path that
	/// callback takes.
	/// </summary>
	bool m_saving = false;

	
	/// <summary>
	/// Built on first access and reused afterward; as a plain class rather than a MonoBehaviour it
	/// is created with new.
	/// </summary>
	public static GPG_CloudSaveSystem Instance {
		get {
			if (_instance == null) {
				_instance = new GPG_CloudSaveSystem ();
			}

			return _instance;
		}
	}
	
	/// Private Variables
	bool Authenticated { get { return Social.Active.localUser.authenticated; } }

	void ProcessCloudData(byte[] cloudData)
	{
		// A null array means nothing has been saved yet, so PlayerData is left as it is.
		if (cloudData == null)
		{
			Debug.Log( "No data saved to the cloud yet..." );
			return;
		}

		Debug.Log( "Decoding cloud data from bytes." );
		PlayerData._instance.processSavedBytes(cloudData);

	}
	
	
	/// Loads a game from the cloud
	public void LoadFromCloud () {
		Debug.Log ("^^^^^ Loading game progress from the cloud ^^^^^");
		
		// Cleared before opening so that SavedGameOpened reads the save instead of writing it.
		m_saving = false;
		
		((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution (m_saveName, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
	}
	
	/// Saves game progress to the cloud
	public void SaveToCloud () {
		// Saving needs a signed-in user, and otherwise it only logs.
		if (Authenticated)
		{
			Debug.Log ("Saving progress to the cloud... filename: " + m_saveName);
			
			m_saving = true;
			((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution (m_saveName, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
		}
		else
			Debug.Log ("Not authenticated!");
	}
		
	/// Called when the cloud save is opened during a load or a save.
	void SavedGameOpened (SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if (status == SavedGameRequestStatus.Success)
		{
			// The save must be opened successfully before it can be written or read, and the same
			// metadata handle is passed on to either call.
			if (m_saving)
			{
				byte[] progress = PlayerData._instance.getByteData();
				
				SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();

				// The builder is built without setting any fields, so the commit carries the
				// progress bytes and no metadata changes.
				SavedGameMetadataUpdate updatedMetadata = builder.Build();
				((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(game, updatedMetadata, progress, SavedGameWritten);

			}
			else
				((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(game, SavedGameLoaded);
		}
		else
		{
			Debug.LogWarning ("Error opening game: " + status);
		}
	}

	/// Called when the cloud is successfully read
	void SavedGameLoaded (SavedGameRequestStatus status, byte[] data)
	{
		if (status == SavedGameRequestStatus.Success)
		{
			Debug.Log("SaveGameLoaded, success=" + status);
			ProcessCloudData(data);
		}
		else
		{
			Debug.LogWarning ("Error reading game: " + status);
		}
	}

	/// Called when the cloud is successfully written.
	void SavedGameWritten (SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if (status == SavedGameRequestStatus.Success)
		{
			Debug.Log ("Game " + game.Description + " written");
		}
		else
		{
			Debug.LogWarning ("Error saving game: " + status);
		}
	}
	
	/// <summary>
	/// An empty string is ignored, which keeps the previous saveString.
	/// </summary>
	void MergeWith (string other) {
		if(other!=string.Empty){
			saveString=other;
		}else{
			Debug.Log("Loaded save string doesn't have any content");
		}
	}
	
	
	byte[] ToBytes () {

		// Paired with FromBytes, UTF-8 encoding and decoding gives back the same string.
		byte[] bytes = Encoding.UTF8.GetBytes (saveString);
		return bytes;
	}
	
	string FromBytes (byte[] bytes) {
		string str = Encoding.UTF8.GetString (bytes);
		return str;
	}
	
	
	public void showUI(){
		ShowSaveSystemUI(Social.localUser,delegate(SelectUIStatus status, ISavedGameMetadata game) {
		});
	}
	
	
	/// <summary>
	/// The callback gets the picker's result, a picked save or the reason none was picked.
	/// </summary>
	void ShowSaveSystemUI(ILocalUser user, Action<SelectUIStatus, ISavedGameMetadata> callback)
	{		
		// The picker lists up to 3 saves and offers both create and delete options.
		uint maxNumToDisplay = 3;
		bool showCreateSaveUI = true;
		bool showDeleteSaveUI = true;
		
		ISavedGameClient client = PlayGamesPlatform.Instance.SavedGame;
		if (client != null)
		{
			client.ShowSelectSavedGameUI(user.userName + "'s saves",
			                             maxNumToDisplay,
			                             showCreateSaveUI,
			                             showDeleteSaveUI,
			                             delegate(SelectUIStatus status, ISavedGameMetadata saveGame)
			                             {
				// The picker's result is passed on unchanged, and a null callback is allowed.
				if(callback!=null)
					callback(status, saveGame);
				return;
			});
		}
		else
		{
			Debug.LogError ("Save Game client is null...");
		}
	}
	
	
	
	
}
