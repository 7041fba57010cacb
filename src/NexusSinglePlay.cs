/*
 * Keeps a local, prefs-backed copy of login, user and mini-game state so the two mini-games can be
 * played offline, then replays the queued offline actions to the server once the network returns.
 * SetData, GetData and OpenContents store keyed strings in SecurityPlayerPrefs through numbered
 * slots, and the Load methods rebuild runtime game objects from them. AddPopData and AddRunData
 * append numbered action records, which OnSyncData drains into one sync request per game.
 * StartSingleMode enters the mode and starts CheckNetwork, which polls until OnSyncData can run.
 * The request steps of OnSyncData hand off through the shared _waitComplete and _isSyncProcessing
 * flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommonResPacket;
using CommonType;
using Kakao;
using UnityEngine;

public class NexusSinglePlay : NexusSingleton<NexusSinglePlay>
{
	/// <summary>
	/// Keys of the stored data; each value is cast to int and used as the key in _data and
	/// _prefIndex, and saved in the PlayData_{n} slot.
	/// </summary>
	public enum DataKey
	{
		LoginInfo = 0,
		NexusGameInfo,
		OpenHome,
		PopGameInfo,
		PopHeartTime,
		RunGameInfo,
		RunHeartTime
	};

	/// <summary>
	/// Kind tag of a queued pop action. AddPopData writes it as the first character of the record
	/// and OnSyncData reads back only one character, so every value must stay a single digit.
	/// </summary>
	public enum PopInfoKind
	{
		Start = 0,
		Success,
		Failed,
		Continue,
		UseItem,
		StartTutorial,
		EndTutorial
	};
	/// <summary>
	/// Kind tag of a queued run action, stored and read back as a single leading digit, the same
	/// way as PopInfoKind.
	/// </summary>
	public enum RunInfoKind
	{
		Start = 0,
		Result,
		Continue
	};

	/// <summary>
	/// True from a successful StartSingleMode until OnSyncData finishes; CheckNetwork keeps polling
	/// only while it is set.
	/// </summary>
	private bool _isSinglePlay = false;

	/// <summary>
	/// Set while OnSyncData runs. StartSingleMode clears it, which makes OnSyncData stop at its
	/// next check.
	/// </summary>
	private bool _isSyncProcessing = false;
	/// <summary>
	/// Counts OnSyncData runs; CheckNetwork and MainSync stop starting syncs at 5. It is reset only
	/// when StartSingleMode enters the mode from outside it.
	/// </summary>
	private int _syncRetryCnt = 0;

	/// <summary>
	/// In-memory copy of the stored values, keyed by (int)DataKey. GetData checks it for presence
	/// but reads the value back from prefs.
	/// </summary>
	private Dictionary<int, string> _data = new Dictionary<int, string>();  
	/// <summary>
	/// Maps each (int)DataKey to its prefs slot index n, the n in PlayData_{n} and
	/// PlayDataValue_{n}.
	/// </summary>
	private Dictionary<int, int> _prefIndex = new Dictionary<int, int>();  

	private const string PLAY_DATA_CNT = "PlayDataCnt";
	private const string PLAY_DATA_KEY_FMT = "PlayData_{0}";
	private const string PLAY_DATA_VALUE_FMT = "PlayDataValue_{0}";
	private const string NEED_TOSAVE_DATA = "NeedSaveData";

	/// <summary>
	/// Next free prefs slot, which also equals the number of stored keys; it is saved under
	/// PLAY_DATA_CNT after each new key.
	/// </summary>
	private int _dataCount;
	
	private const string POP_GAME_DATA_CNT = "PopDataCnt";
	private const string POP_GAME_DATA = "PopGameData_{0}";

	private List<string> _popGameData = new List<string>();
	/// <summary>
	/// Number of queued pop records, PopGameData_0 to PopGameData_{count-1}, mirrored in prefs
	/// under POP_GAME_DATA_CNT.
	/// </summary>
	private int _popDataCount;
	
	private const string RUN_GAME_DATA_CNT = "RunDataCnt";
	private const string RUN_GAME_DATA = "RunGameData_{0}";
	private List<string> _runGameData = new List<string>();
	private int _runDataCount;

	/// <summary>
	/// Joins a kind digit and the serialized packet with no separator, e.g. kind 1 and "&lt;x/&gt;"
	/// give "1&lt;x/&gt;".
	/// </summary>
	private const string PACKET_FORMAT = "{0}{1}";

	/// <summary>
	/// Each request step sets this true, and its success path or StartSingleMode sets it false.
	/// OnSyncData spins while it is true.
	/// </summary>
	private bool _waitComplete = true;
	
	public bool IsSinglePlayMode { get { return _isSinglePlay; } }

	/// <summary>
	/// Rebuilds _data and _prefIndex from the stored slots, and loads both queue counts; the queued
	/// records stay in prefs until OnSyncData reads them.
	/// </summary>
	public override void Awake()
	{
		base.Awake ();

		_syncRetryCnt = 0;

		_dataCount = SecurityPlayerPrefs.GetInt(PLAY_DATA_CNT,0);
		for( int i = 0; i < _dataCount; ++i )
		{
			int dataKey = SecurityPlayerPrefs.GetInt(string.Format(PLAY_DATA_KEY_FMT, i), 0);
			string dataValue = SecurityPlayerPrefs.GetString(string.Format(PLAY_DATA_VALUE_FMT, i), null);
			// SetData and OpenContents give each key only one slot, so the slots read here hold
			// distinct keys for Dictionary.Add.
			_data.Add(dataKey, dataValue);
			_prefIndex.Add(dataKey, i);
		}

		_popDataCount = SecurityPlayerPrefs.GetInt(POP_GAME_DATA_CNT, 0);
		_runDataCount = SecurityPlayerPrefs.GetInt(RUN_GAME_DATA_CNT, 0);
	}
	
	#region 폰3싱글관련
	// 폰3 싱글플레이 시작
	public bool StartSingleMode( CommonType.GAME_NAME eGameMode )
	{
		// Single play needs stored game info for the requested game. For pop, that is a non-empty
		// stage list; for run, open_stage above 1. Without it the player is sent to login and
		// false is returned.
		if( eGameMode == GAME_NAME.pop )
		{
			if( IsEnablePop() == false )
			{
				NexusHomeServer.Instance.GoToLogin(true);
				return false;
			}
		}
		else if( eGameMode == GAME_NAME.run )
		{
			if( IsEnableRun() == false )
			{
				NexusHomeServer.Instance.GoToLogin(true);
				return false;
			}
		}
		else
		{
			// Any other mode value, including the none that the sync failure paths pass, needs
			// only one of the two games to be playable.
			if( IsEnablePop() == false && IsEnableRun() == false )
			{
				NexusHomeServer.Instance.GoToLogin(true);
				return false;
			}
		}
		
		// The retry count starts over only on a fresh entry, so repeated failures during one
		// offline session still reach the limit of 5.
		if( _isSinglePlay == false )
		{
			_syncRetryCnt = 0;
			_isSinglePlay = true;
		}
		// Cleared on every entry. The failure delegates of the sync requests call this method,
		// which makes a running OnSyncData stop at its next check, its wait ended.
		_isSyncProcessing = false;
		_waitComplete = false;

		// Each call starts its own CheckNetwork coroutine, so a failed sync step schedules a new
		// attempt through this call.
		StartCoroutine( CheckNetwork() );

		return true;
	}

	/// <summary>
	/// Returns true after pushing the needs-connection alert while in single play; returns false
	/// and shows nothing otherwise.
	/// </summary>
	public bool CheckSinglePlay()
	{
		if( _isSinglePlay )
		{
			NexusSingleton<NexusWindowManager>.Instance.PushAlertMessageBox( NexusText.Get("Message_needConnection"), null, NexusWindowGroupType.Base );
			return true;
		}
			
		return false;
	}

	/// <summary>
	/// Marks a DataKey as present with the value "1", using a new slot, and does nothing if the key
	/// is already stored.
	/// </summary>
	public void OpenContents( DataKey eKind )
	{
		if( HasData( eKind ) )
			return;
		
		_data.Add( (int)eKind, "1" );
		_prefIndex.Add( (int)eKind, _dataCount );

		SecurityPlayerPrefs.SetInt(string.Format(PLAY_DATA_KEY_FMT, _dataCount), (int)eKind);
		SecurityPlayerPrefs.SetString(string.Format(PLAY_DATA_VALUE_FMT, _dataCount), "1");

		_dataCount++;

		SecurityPlayerPrefs.SetInt( PLAY_DATA_CNT, _dataCount );
	}

	public bool HasData( DataKey eKind )
	{
		return _data.ContainsKey( (int)eKind );
	}
	
	/// <summary>
	/// Deserializes the stored pop game XML on each call; a game with at least one stage in its
	/// list counts as playable.
	/// </summary>
	public bool IsEnablePop()
	{
		if( HasData( DataKey.PopGameInfo ) )
		{
			PopInfo.Game kInfo = GetData( DataKey.PopGameInfo ).XMLDeserialize_ToObject<PopInfo.Game>();
			if( kInfo.stage_list.Length > 0 )
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Deserializes the stored run game XML; the run game counts as playable only when open_stage
	/// is greater than 1.
	/// </summary>
	public bool IsEnableRun()
	{
		if( HasData( DataKey.RunGameInfo ) )
		{
			RunInfo.Game kInfo = GetData( DataKey.RunGameInfo ).XMLDeserialize_ToObject<RunInfo.Game>();
			if( kInfo.scenario_mode.open_stage > 1 )
				return true;
		}
		
		return false;
	}
	
	public bool IsEnableTsum()
	{
		return false;
	}

	/// <summary>
	/// An existing key keeps its slot and is rewritten only when the value differs. A new key gets
	/// slot _dataCount, and the count is saved after the key and value.
	/// </summary>
	public void SetData( DataKey eKind, string sValue )
	{
		if( _data.ContainsKey( (int)eKind ) )
		{
			if( _data[(int)eKind] != sValue )
			{
				_data[(int)eKind] = sValue;
				SecurityPlayerPrefs.SetString(string.Format(PLAY_DATA_VALUE_FMT, _prefIndex[(int)eKind]), sValue);
			}
		}
		else
		{
			_data.Add( (int)eKind, sValue );
			_prefIndex.Add((int)eKind, _dataCount);

			SecurityPlayerPrefs.SetInt(string.Format(PLAY_DATA_KEY_FMT, _dataCount), (int)eKind);
			SecurityPlayerPrefs.SetString(string.Format(PLAY_DATA_VALUE_FMT, _dataCount), sValue);

			_dataCount++;

			SecurityPlayerPrefs.SetInt( PLAY_DATA_CNT, _dataCount );
		}
	}
	
	/// <summary>
	/// Returns string.Empty for a key that was never stored, which is also the fallback when the
	/// slot value is missing from prefs.
	/// </summary>
	public string GetData( DataKey eKind )
	{
		if( _data.ContainsKey( (int)eKind ) )
		{
			return SecurityPlayerPrefs.GetString(string.Format(PLAY_DATA_VALUE_FMT, _prefIndex[(int)eKind]), string.Empty);
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Replaces the server's login response with the copy deserialized from the LoginInfo data.
	/// </summary>
	public void LoadLoginData()
	{
		NexusHomeServer.Instance.LoginResponseData = GetData( DataKey.LoginInfo ).XMLDeserialize_ToObject<NexusResPacket.Login>( );
	}

	/// <summary>
	/// Restores the stored user response into NexusHomeServer and User, then refreshes the main
	/// menu; it expects a MainMenuUIController instance to exist.
	/// </summary>
	public void LoadNexusUserData()
	{
		NexusHomeServer.Instance.GetUserResponseData = GetData( DataKey.NexusGameInfo ).XMLDeserialize_ToObject<NexusResPacket.GetUser>( );
		User.Instance.SetUser( NexusHomeServer.Instance.GetUserResponseData );
		NexusSingleton<MainMenuUIController>.Instance.SetUserResourceInfo();
		NexusSingleton<MainMenuUIController>.Instance.SetBottomUIInfo();
	}

	/// <summary>
	/// Rebuilds the pop game state and credits hearts for the time passed since SavePopData stored
	/// PopHeartTime. With bConvertData false, as during sync, only SBPGameDataDefine.PopGameInfo is
	/// updated.
	/// </summary>
	public void LoadPopGameData( bool bConvertData = true )
	{
		PopInfo.Game kInfo = GetData( DataKey.PopGameInfo ).XMLDeserialize_ToObject<PopInfo.Game>();
		if( kInfo != null ) {
			// At 5 or more hearts no recharge is pending, so the timer is zeroed.
			if( 5 <= kInfo.property.heart ) {
				kInfo.property.last_heart_recharge_time = 0;
			} else {
				long lastTime = 0;
				// PopHeartTime holds DateTime.Now.Ticks; if it is missing, GetData returns an
				// empty string, TryParse fails and no time is credited.
				if( long.TryParse( GetData( DataKey.PopHeartTime ), out lastTime ) ) {
					// Ticks are 100 ns units, so TotalSeconds gives the elapsed seconds to
					// subtract from the remaining recharge time.
					TimeSpan time = new TimeSpan(DateTime.Now.Ticks - lastTime );
					kInfo.property.last_heart_recharge_time -= (long)time.TotalSeconds;
					
					// Each cooldown consumed gives one heart. With heart 3, a remaining time of
					// 100, 500 s elapsed and a cool time of 300: 100-500 = -400, then -100 with
					// heart 4, then 200 with heart 5, which stops the loop. Reaching 5 while still
					// negative zeroes the timer instead.
					while( kInfo.property.last_heart_recharge_time < 0 ) {
						if( 5 > kInfo.property.heart ) {
							kInfo.property.last_heart_recharge_time += NexusSingleton<PxData>.Instance.heartCoolTime;
							kInfo.property.heart += 1;
						} else {
							kInfo.property.last_heart_recharge_time = 0;
							break;
						}
					}
				}
			}

			// The result is stored even when no time was credited, so OnSyncData can read
			// PopGameInfo afterwards.
			NexusSingleton<SBPGameDataDefine>.Instance.PopGameInfo = kInfo;
			if( bConvertData )
				NexusSingleton<PxUser>.Instance.ConvertGameData( kInfo );
		}
	}
	
	/// <summary>
	/// Same recharge rule as LoadPopGameData, but the heart cap and the cooldown come from the
	/// first RunInitReferenceDataTable row, and the result goes to NexusHomeServer.RunGameInfo.
	/// </summary>
	public void LoadRunGameData( bool bConvertData = true )
	{
		RunInfo.Game kInfo = GetData( DataKey.RunGameInfo ).XMLDeserialize_ToObject<RunInfo.Game>();
		if( kInfo != null ) {
			// init_heart acts as the recharge cap here: at or above it no recharge is pending.
			if( GameDataTableDic.GetTable<RunInitReferenceDataTable>().array[0].init_heart <= kInfo.property.heart ) {
				kInfo.property.last_heart_recharge_time = 0;
			} else {
				long lastTime = 0;
				if( long.TryParse( GetData( DataKey.RunHeartTime ), out lastTime ) ) {
					TimeSpan time = new TimeSpan(DateTime.Now.Ticks - lastTime );
					kInfo.property.last_heart_recharge_time -= (long)time.TotalSeconds;
					
					while( kInfo.property.last_heart_recharge_time < 0 ) {
						if( GameDataTableDic.GetTable<RunInitReferenceDataTable>().array[0].init_heart > kInfo.property.heart ) {
							// heart_cooltime is multiplied by 60 to match the seconds subtracted
							// above.
							kInfo.property.last_heart_recharge_time += GameDataTableDic.GetTable<RunInitReferenceDataTable>().array[0].heart_cooltime * 60;
							kInfo.property.heart += 1;
						} else {
							kInfo.property.last_heart_recharge_time = 0;
							break;
						}
					}
				}
			}

			NexusHomeServer.Instance.RunGameInfo = kInfo;
			if( bConvertData && NexusSingleton<SBRunSystem>.HasInstance )
				NexusSingleton<SBRunSystem>.Instance.ConvertGameData( kInfo );
		}
	}
	
	/// <summary>
	/// Saves the current pop state and the save moment in ticks; LoadPopGameData measures the
	/// elapsed time from this stamp.
	/// </summary>
	public void SavePopData()
	{
		PopInfo.Game kInfo = NexusSingleton<PxUser>.Instance.ConvertGameData();
		SetData( DataKey.PopGameInfo, kInfo.XMLSerialize_ToString<PopInfo.Game>() );
		SetData( DataKey.PopHeartTime, DateTime.Now.Ticks.ToString() );
	}
	
	/// <summary>
	/// Run counterpart of SavePopData, stamping RunHeartTime.
	/// </summary>
	public void SaveRunData()
	{
		RunInfo.Game kInfo = NexusSingleton<SBRunSystem>.Instance.ConvertGameData();
		SetData( DataKey.RunGameInfo, kInfo.XMLSerialize_ToString<RunInfo.Game>() );
		SetData( DataKey.RunHeartTime, DateTime.Now.Ticks.ToString() );
	}
	
	/// <summary>
	/// Changes the diamonds in the loaded user response and persists it; GetUserResponseData must
	/// already be set by LoadNexusUserData or GetUser.
	/// </summary>
	public void UpdateDiamond( long iCashDiamond, long iFreeDiamond )
	{
		NexusHomeServer.Instance.GetUserResponseData.user_game_property.cash_diamond = iCashDiamond;
		NexusHomeServer.Instance.GetUserResponseData.user_game_property.free_diamond = iFreeDiamond;

		SetData( DataKey.NexusGameInfo, NexusHomeServer.Instance.GetUserResponseData.XMLSerialize_ToString<NexusResPacket.GetUser>() );
	}

	/// <summary>
	/// Appends one record at slot _popDataCount and then saves the raised count, so the stored
	/// count covers only records already written.
	/// </summary>
	public void AddPopData( int iKind, string kPacket )
	{
		SecurityPlayerPrefs.SetString( string.Format( POP_GAME_DATA, _popDataCount ), string.Format( PACKET_FORMAT, iKind, kPacket ) );
		_popDataCount = _popDataCount + 1;
		SecurityPlayerPrefs.SetInt( POP_GAME_DATA_CNT, _popDataCount );
	}

	/// <summary>
	/// Run counterpart of AddPopData, using the RunGameData slots and count.
	/// </summary>
	public void AddRunData( int iKind, string kPacket )
	{
		SecurityPlayerPrefs.SetString( string.Format( RUN_GAME_DATA, _runDataCount ), string.Format( PACKET_FORMAT, iKind, kPacket ) );
		_runDataCount = _runDataCount + 1;
		SecurityPlayerPrefs.SetInt( RUN_GAME_DATA_CNT, _runDataCount );
	}

	/// <summary>
	/// Waits 5 s, then checks every 5 s while in single play. On the first check with no sync
	/// running, the internet reachable and fewer than 5 attempts, it loads game data and starts
	/// OnSyncData once, then ends.
	/// </summary>
	private IEnumerator CheckNetwork()
	{
		yield return new WaitForSeconds( 5f );

		while( _isSinglePlay )
		{
			if( _isSyncProcessing == false && NexusWWW.IsInternetReachable && _syncRetryCnt < 5 )
			{
				LoadPopGameData( false );
				LoadRunGameData( false );

				StartCoroutine( OnSyncData() );

				break;
			}

			yield return new WaitForSeconds( 5f );
		}
	}
	
	/// <summary>
	/// Reports whether a sync could start now; unlike CheckNetwork it does not look at the retry
	/// count.
	/// </summary>
	public bool CheckNetworkNow()
	{
		if( _isSyncProcessing == false && NexusWWW.IsInternetReachable )
			return true;

		return false;
	}
	
	/// <summary>
	/// When actions are queued and fewer than 5 attempts were made, it restores user and game data
	/// and runs a short sync that skips the server setup and refresh steps. Otherwise
	/// finishCallback runs at once.
	/// </summary>
	public void MainSync( System.Action finishCallback )
	{
		if( _popDataCount > 0 || _runDataCount > 0 )
		{
			if( _syncRetryCnt < 5 )
			{
				LoadNexusUserData();
				LoadPopGameData( false );
				LoadRunGameData( false );
				
				StartCoroutine( OnSyncData( finishCallback ) );
				return;
			}
		}
		
		if( null != finishCallback )
		{
			finishCallback();
		}
	}
	#endregion

	#region Lookup
	/// <summary>
	/// Set by MakeWebResult to the name of any error code it does not map.
	/// </summary>
	private string LastErrorMessage; //에러 메시지

	/// <summary>
	/// Step one of the full sync. When the server alias is already lookup, the step ends at once;
	/// otherwise the lookup result or the failure delegate ends the wait.
	/// </summary>
	private void ReqLookupInfo()
	{
		_waitComplete = true;
		
		if( NexusHomeServer.Instance.CurrentServerAlias == "lookup" )
		{
			_waitComplete = false;
			return;
		}

		NexusHomeServer.Instance.RequestLookupInfo(OnLookupResult, delegate { StartSingleMode( CommonType.GAME_NAME.none ); } );
	}

	/// <summary>
	/// An ok result with no inspection in progress clears the wait only if no server alias is set
	/// yet. It then registers the returned address as lookup and switches to it; an inspection or
	/// an error shows a message that quits the app.
	/// </summary>
	private void OnLookupResult( NexusWebResult result )
	{
		LookupResPacket.Lookup lookupResponseData = NexusHomeServer.Instance.LookupResponseData;
		
		if (result == NexusWebResult.Ok && lookupResponseData != null) // 로그인 체크 결과
		{
			if(lookupResponseData.is_inspect)
			{
				NexusSingleton<NexusWindowManager>.Instance.PushAlertMessageBox(lookupResponseData.inspect_comment, () =>
				   {
				      NexusUtility.Quit();
				   }, NexusWindowGroupType.Base);
			}
			else
			{
				if (string.IsNullOrEmpty(NexusHomeServer.Instance.CurrentServerAlias)==true)
				{
					NexusHomeServer.Instance.AddServer("lookup", lookupResponseData.address);
					NexusHomeServer.Instance.ChangeServer("lookup");

					_waitComplete = false;
				}
			}
		}
		else
		{
			string message = lookupResponseData != null ? lookupResponseData.inspect_comment : result.ToString();
			NexusSingleton<NexusWindowManager>.Instance.PushAlertMessageBox(message, () =>
			{
				NexusUtility.Quit();
			}, NexusWindowGroupType.Base);
		}
	}

	#endregion
	
	#region Login

	/// <summary>
	/// Clears the stored login and user responses, then logs in through the saved platform. Each
	/// success path leads to LoginSuccessCoroutine; each failure shows an alert that quits.
	/// </summary>
	private void TryLogin()
	{
		_waitComplete = true;
		
		NexusHomeServer.Instance.LoginResponseData = null;
		NexusHomeServer.Instance.GetUserResponseData = null;

		switch (AutoLoginData.Instance.platformType) {
		case AutoLoginData.PlatformType.Android:
			NexusSingleton<NexusAnalytics>.Instance.SendCustomEvent("home_logingoogle");
			NexusSingleton<NexusGameService>.Instance.Connect( OnGameServiceConnected );
			break;

		case AutoLoginData.PlatformType.iOS:
			NexusSingleton<NexusAnalytics>.Instance.SendCustomEvent("home_logingamecenter");
			NexusSingleton<NexusGameService>.Instance.Connect( OnGameServiceConnected );
			break;

		case AutoLoginData.PlatformType.Facebook:
			NexusSingleton<NexusAnalytics>.Instance.SendCustomEvent("home_loginfb");
			NexusSingleton<NexusFacebook>.Instance.Connect( OnFacebookConnected );
			break;

		case AutoLoginData.PlatformType.Guest:
		case AutoLoginData.PlatformType.PC:
			{
				NexusSingleton<NexusAnalytics>.Instance.SendCustomEvent("home_loginplay");
				// Guest play uses the device UUID as the account id; PC uses the saved PC account
				// id.
				var PlayID = AutoLoginData.Instance.platformType == AutoLoginData.PlatformType.Guest ? NexusPlayerPrefs.DeviceUuid : AutoLoginData.Instance.accountIdForPC;
				NexusHomeServer.Instance.RequestLoginForGuest(PlayID, (result) =>
														{
															if (result == NexusWebResult.Ok)
															{
																NexusSingleton<NexusAnalytics>.Instance.SendCustomEvent("home_loginplaydone");
																// 로그인 처리 개선
																StartCoroutine(LoginSuccessCoroutine());
															}
															else
															{
																NexusSingleton<NexusWindowManager>.Instance.PushAlertMessageBox(result.ToString(), () => { NexusUtility.Quit(); }, NexusWindowGroupType.Base);
															}
														});
			}
			break;

		default:
			NexusSingleton<NexusWindowManager>.Instance.PushAlertMessageBox("Wrong PlatformType", () => {
				NexusUtility.Quit();
			}, NexusWindowGroupType.Base);
			break;
		}
	}

	/// <summary>
	/// The platform check only picks the analytics event; Android and iOS continue the same way.
	/// </summary>
	private void OnGameServiceConnected( bool connected )
	{
		// 로그인 처리 개선
		if( connected == true )
		{
			if (AutoLoginData.Instance.platformType == AutoLoginData.PlatformType.Android)
				NexusSingleton<NexusAnalytics>.Instance.SendCustomEvent("home_logingoogledone");
			else if (AutoLoginData.Instance.platformType == AutoLoginData.PlatformType.iOS)
				NexusSingleton<NexusAnalytics>.Instance.SendCustomEvent("home_logingamecenterdone");
			
			StartCoroutine(LoginSuccessCoroutine());
		}
		else
		{
			NexusSingleton<NexusWindowManager>.Instance.PushAlertMessageBox( "Failed to connect", () => { NexusUtility.Quit(); }, NexusWindowGroupType.Base );
			return;
		}
	}

	/// <summary>
	/// Only a Success result continues to LoginSuccessCoroutine; any other result shows an alert
	/// that quits.
	/// </summary>
	private void OnFacebookConnected( NexusFacebook.Result connectionResult )
	{
		if( connectionResult != NexusFacebook.Result.Success )
		{
			NexusSingleton<NexusWindowManager>.Instance.PushAlertMessageBox("Failed to connect", () => { NexusUtility.Quit(); }, NexusWindowGroupType.Base);
			return;
		}
		else
		{
			// 로그인 처리 개선
			NexusSingleton<NexusAnalytics>.Instance.SendCustomEvent("home_loginfbdone");
			StartCoroutine(LoginSuccessCoroutine());			
			return;
		}
	}

	// 로그인 처리 개선
	private IEnumerator LoginSuccessCoroutine()
	{
		// A missing login response ends in an alert that quits, and the wait flag stays set.
		if (NexusHomeServer.Instance.LoginResponseData == null)
		{
			NexusSingleton<NexusWindowManager>.Instance.PushAlertMessageBox("Failed to connect", () => { NexusUtility.Quit(); }, NexusWindowGroupType.Base);
		}
		else
		{
			if (NexusSingleton<NexusGameService>.Instance.IsConnected == false)
			{
				// The game service is reconnected only if a saved login flag is on and the account
				// has the matching id.
				if ( AutoLoginData.Instance.googleLogIn && string.IsNullOrEmpty(NexusHomeServer.Instance.LoginResponseData.result_info.account.google_id) == false 
					|| AutoLoginData.Instance.gameCenterLogIn && string.IsNullOrEmpty(NexusHomeServer.Instance.LoginResponseData.result_info.account.ios_id) == false )
				{
					yield return StartCoroutine(NexusSingleton<NexusGameService>.Instance.ConnectCoroutine());
					if (NexusSingleton<NexusGameService>.Instance.IsConnected == false)
					{
						// A failed reconnect clears both saved flags, so later logins skip the
						// attempt.
						AutoLoginData.Instance.googleLogIn = false;
						AutoLoginData.Instance.gameCenterLogIn = false;
					}
				}
			}

			if (NexusSingleton<NexusFacebook>.Instance.IsConnected == false && AutoLoginData.Instance.facebookLogIn == true && string.IsNullOrEmpty(NexusHomeServer.Instance.LoginResponseData.result_info.account.facebook_id) == false )
			{
				yield return StartCoroutine(NexusSingleton<NexusFacebook>.Instance.ConnectCoroutine());
				if (NexusSingleton<NexusFacebook>.Instance.IsConnected == false)
					AutoLoginData.Instance.facebookLogIn = false;
			}
			// The login step ends only after the optional reconnects have finished or failed.
			_waitComplete = false;
		}
	}

	#endregion

	/// <summary>
	/// Registers the push token with the server; any response ends the wait, and the failure
	/// delegate restarts single mode through StartSingleMode.
	/// </summary>
	private void UpdateDeviceInfo()
	{
		_waitComplete = true;
		NexusHomeServer.Instance.RequestUpdateDevice(NexusSingleton<NexusPushNotification>.Instance.Token, (_) => 
		                                             {
			_waitComplete = false;
		}, delegate { StartSingleMode( CommonType.GAME_NAME.none ); });
	}
	
	/// <summary>
	/// Only an Ok result sets the server clock from the reply and ends the wait.
	/// </summary>
	private void GetCurrentTime()
	{
		_waitComplete = true;
		NexusHomeServer.Instance.RequestCurrentTime((response, result) => {
			if (result != NexusWebResult.Ok)
			{
				NexusSingleton<NexusWindowManager>.Instance.PushAlertMessageBox(result.ToString(), null, NexusWindowGroupType.Base);
			}
			else
			{
				// server_utc_time is converted to a 32-bit int before it is passed to ServerTime.
				ServerTime.Instance.SetUTCTime( Convert.ToInt32(response.server_utc_time) );
				_waitComplete = false;
			}
		}, delegate { StartSingleMode( CommonType.GAME_NAME.none ); });
	}
	
	/// <summary>
	/// The wait ends only on an Ok result whose error_code is ok, after the home info is given to
	/// User.
	/// </summary>
	private void GetHomeInfo()
	{
		_waitComplete = true;
		NexusHomeServer.Instance.RequestGetHomeInfo((response, result) => {
			if (result != NexusWebResult.Ok)
			{
				NexusSingleton<NexusWindowManager>.Instance.PushAlertMessageBox(result.ToString(), null, NexusWindowGroupType.Base);
			}
			else if( response.error_code == CommonType.ERROR_CODE.ok )
			{
				User.Instance.SetHomeInfo( response );
				_waitComplete = false;
			}
		}, delegate { StartSingleMode( CommonType.GAME_NAME.none ); });
	}
	
	/// <summary>
	/// On success the fresh user response is also saved as NexusGameInfo, so later offline sessions
	/// start from it.
	/// </summary>
	private void GetUser()
	{
		_waitComplete = true;
		NexusHomeServer.Instance.RequestGetUser((response, result) => {
			if (result != NexusWebResult.Ok)
			{
				NexusSingleton<NexusWindowManager>.Instance.PushAlertMessageBox(result.ToString(), null, NexusWindowGroupType.Base);
			}
			else if( response.error_code == CommonType.ERROR_CODE.ok )
			{
				// Stored before User is updated, so the saved copy matches what the menu shows.
				SetData( DataKey.NexusGameInfo, response.XMLSerialize_ToString<NexusResPacket.GetUser>() );
				User.Instance.SetUser( response );
				if (NexusSingleton<MainMenuUIController>.HasInstance)
				{
					NexusSingleton<MainMenuUIController>.Instance.SetUserResourceInfo();
					NexusSingleton<MainMenuUIController>.Instance.SetBottomUIInfo();
				}
				_waitComplete = false;
			}
		}, delegate { StartSingleMode( CommonType.GAME_NAME.none ); });
	}
	
	/// <summary>
	/// Same pattern as GetHomeInfo, for the special offer shop data.
	/// </summary>
	private void GetSpecialShopData()
	{
		_waitComplete = true;
		NexusHomeServer.Instance.RequestGetStoreShopData((response, result) => {
			if (result != NexusWebResult.Ok)
			{
				NexusSingleton<NexusWindowManager>.Instance.PushAlertMessageBox(result.ToString(), null, NexusWindowGroupType.Base);
			}
			else if( response.error_code == CommonType.ERROR_CODE.ok )
			{
				User.Instance.SetSpecialOfferShopData( response );
				_waitComplete = false;
			}
		}, delegate { StartSingleMode( CommonType.GAME_NAME.none ); });
	}
	
	/// <summary>
	/// Replays the queued offline actions to the server. Without finishCallback, the pop and run
	/// syncs are wrapped by server setup steps before and refresh steps after, each waited on
	/// through _waitComplete. A failure delegate calls StartSingleMode, which clears
	/// _isSyncProcessing and ends the run at the next check.
	/// </summary>
	private IEnumerator OnSyncData( System.Action finishCallback = null )
	{
		bool bReceivePacket = true;
		// Counted on entry, so a run that is aborted still uses one of the 5 attempts.
		_syncRetryCnt++;
		_isSyncProcessing = true;
		
		// MainSync passes a callback and skips these setup steps.
		if( null == finishCallback )
		{
			ReqLookupInfo();
			while( _waitComplete ) yield return null;
			// Single mode was restarted while the step waited; CheckNetwork started by that call
			// will try again.
			if( !_isSyncProcessing ) yield break;
			
			UpdateDeviceInfo();
			while( _waitComplete ) yield return null;
			if( !_isSyncProcessing ) yield break;
			
			GetCurrentTime();
			while( _waitComplete ) yield return null;
			if( !_isSyncProcessing ) yield break;
		}
		
		// Needs SBPGameDataDefine.PopGameInfo, which CheckNetwork and MainSync fill through
		// LoadPopGameData before this coroutine starts.
		if( _popDataCount > 0 )
		{
			PopInfo.SyncInfo kSyncInfo = new PopInfo.SyncInfo();
			List<PopInfo.SyncList> listSyncData = new List<PopInfo.SyncList>();
			List<PopInfo.SyncTutorial> listTutorial = new List<PopInfo.SyncTutorial>();

			kSyncInfo.heart = NexusSingleton<SBPGameDataDefine>.Instance.PopGameInfo.property.heart;
			kSyncInfo.coin = NexusSingleton<SBPGameDataDefine>.Instance.PopGameInfo.property.coin;
			// One cool time is subtracted from the remaining recharge time before it is sent.
			kSyncInfo.last_heart_recharge_time = NexusSingleton<SBPGameDataDefine>.Instance.PopGameInfo.property.last_heart_recharge_time - NexusSingleton<PxData>.Instance.heartCoolTime;
			kSyncInfo.item_list = new PopInfo.Item[NexusSingleton<SBPGameDataDefine>.Instance.PopGameInfo.item_list.Length];
			for( var i = 0; i < kSyncInfo.item_list.Length; ++i )
			{
				kSyncInfo.item_list[i] = new PopInfo.Item();
				kSyncInfo.item_list[i].id = NexusSingleton<SBPGameDataDefine>.Instance.PopGameInfo.item_list[i].id;
				kSyncInfo.item_list[i].stack = NexusSingleton<SBPGameDataDefine>.Instance.PopGameInfo.item_list[i].stack;
			}
			
			// Records are read in the order they were queued. Missing slots are skipped, and any
			// record whose first character is not a digit is dropped.
			for( var i = 0; i < _popDataCount; ++i )
			{
		        string dataKey = string.Format(POP_GAME_DATA, i);
		        string result = SecurityPlayerPrefs.GetString( dataKey, null);

		        if (result != null)
				{
					// Each record is removed from prefs as soon as it is read, before the request
					// is sent.
					SecurityPlayerPrefs.DeleteKey(dataKey);
					
					// The first character is the PopInfoKind digit written by AddPopData, and the
					// rest is the serialized request packet.
					string sKind = result.Substring( 0, 1 );
					int kind = -1;
					if( Int32.TryParse( sKind, out kind ))
					{
						string kPacket = result.Substring( 1 );
				
						switch( (PopInfoKind)kind )
						{
						case PopInfoKind.Start:
							listSyncData.Add( PopStartGame( kPacket ) );
							break;
						case PopInfoKind.Success:
							listSyncData.Add( PopSuccessGame( kPacket ) );
							break;
						case PopInfoKind.Failed:
							listSyncData.Add( PopFailedGame( kPacket ) );
							break;
						case PopInfoKind.Continue:
							listSyncData.Add( PopContinueGame( kPacket ) );
							break;
						case PopInfoKind.UseItem:
							listSyncData.Add( PopUseItem( kPacket ) );
							break;
						case PopInfoKind.StartTutorial:
							listTutorial.Add( PopStartTutorial( kPacket ) );
							break;
						case PopInfoKind.EndTutorial:
							listTutorial.Add( PopEndTutorial( kPacket ) );
							break;

						}
					}
				}
			}
			
			// The response delegate converts the returned game info and releases the wait below.
			bReceivePacket = false;
			NexusHomeServer.Instance.PopRequestSyncSinglePlay( kSyncInfo, listSyncData.ToArray(), listTutorial.ToArray(), delegate(PopResPacket.SyncSinglePlay result)
                                                              {
				NexusSingleton<PxUser>.Instance.ConvertGameData( result.game_info );
				bReceivePacket = true;
			});
			
			while( !bReceivePacket )
			{
				yield return null;
			}
			
			// The count is reset only after a response arrives.
			_popDataCount = 0;
			SecurityPlayerPrefs.SetInt( POP_GAME_DATA_CNT, _popDataCount );
		}
		
		// Run records are sent only when run game info has been loaded, because the snapshot below
		// reads it.
		if( NexusHomeServer.Instance.RunGameInfo != null && _runDataCount > 0 )
		{
			RunInfo.SyncInfo kSyncInfo = new RunInfo.SyncInfo();
			List<RunInfo.SyncList> listSyncData = new List<RunInfo.SyncList>();
			
			kSyncInfo.heart = NexusHomeServer.Instance.RunGameInfo.property.heart;
			kSyncInfo.hamburger = NexusHomeServer.Instance.RunGameInfo.property.hamburger;
			// As with pop, one cooldown, in minutes times 60, is subtracted before sending.
			kSyncInfo.last_heart_recharge_time = NexusHomeServer.Instance.RunGameInfo.property.last_heart_recharge_time - (GameDataTableDic.GetTable<RunInitReferenceDataTable>().array[0].heart_cooltime * 60);
			kSyncInfo.bonus_time_list = new long[NexusSingleton<PxUser>.Instance.items.Count];
			for( var i = 0; i < NexusSingleton<PxUser>.Instance.items.Count; ++i )
			{
				kSyncInfo.bonus_time_list[i] = i;
			}
			
			for( var i = 0; i < _runDataCount; ++i )
			{
				string dataKey = string.Format(RUN_GAME_DATA, i);
				string result = SecurityPlayerPrefs.GetString( dataKey, null);

				if (result != null)
				{
					SecurityPlayerPrefs.DeleteKey(dataKey);
					
					string sKind = result.Substring( 0, 1 );
					int kind = -1;
					if( Int32.TryParse( sKind, out kind ))
					{
						string kPacket = result.Substring( 1 );
						
						switch( (RunInfoKind)kind )
						{
						case RunInfoKind.Start:
							listSyncData.Add( RunReqStartGame( kPacket ) );
							break;
						case RunInfoKind.Result:
							listSyncData.Add( RunReqResultGame( kPacket ) );
							break;
						case RunInfoKind.Continue:
							listSyncData.Add( RunReqContinueGame( kPacket ) );
							break;
						}
					}
				}

				// Yields one frame per record, so a long queue spreads over several frames.
				yield return null;
			}
			
			bReceivePacket = false;
			NexusHomeServer.Instance.ReqRunSyncSinglePlay( kSyncInfo, listSyncData.ToArray(), delegate(RunResPacket.SyncSinglePlay result)
                                                          {
				if( NexusSingleton<SBRunSystem>.HasInstance )
					NexusSingleton<SBRunSystem>.Instance.ConvertGameData( result.game_info );
				bReceivePacket = true;
			});
			
			while( !bReceivePacket )
			{
				yield return null;
			}
			
			_runDataCount = 0;
			SecurityPlayerPrefs.SetInt( RUN_GAME_DATA_CNT, _runDataCount );
		}
		
		// Full sync only: refreshes home, user and shop data, then the game info of both games.
		if( null == finishCallback )
		{
			GetHomeInfo();
			while( _waitComplete ) yield return null;
			if( !_isSyncProcessing ) yield break;
			
			GetUser();
			while( _waitComplete ) yield return null;
			if( !_isSyncProcessing ) yield break;
			
			GetSpecialShopData();
			while( _waitComplete ) yield return null;
			if( !_isSyncProcessing ) yield break;
			
			// The platform passed to the pop game info request follows whether Facebook is
			// connected. Its delegate repeats the same request once, and the delegate of that
			// repeat calls StartSingleMode.
			if( NexusSingleton<NexusFacebook>.Instance.IsConnected )
			{
				NexusHomeServer.Instance.PopRequestGameInfo( PopType.PLATFORM.facebook, null, delegate {
					NexusHomeServer.Instance.PopRequestGameInfo( PopType.PLATFORM.facebook, null, delegate {
						StartSingleMode( CommonType.GAME_NAME.none );
					});
				});
			}
			else
			{
				NexusHomeServer.Instance.PopRequestGameInfo( PopType.PLATFORM.guest, null, delegate {
					NexusHomeServer.Instance.PopRequestGameInfo( PopType.PLATFORM.guest, null, delegate {
						StartSingleMode( CommonType.GAME_NAME.none );
					});
				});
			}
			
			NexusHomeServer.Instance.RequestGetRunInfo( null, null );
			
			if (SBPGameMonoBehaviourSingleton<SBPGameTopMenuGoodsManager>.hasInstance)
			{
				SBPGameMonoBehaviourSingleton<SBPGameTopMenuGoodsManager>.Instance.UpdateCurrencies();
			}
		}

		// Reached only when no step was aborted: single play ends and the retry loop stops.
		_isSinglePlay = false;
		_isSyncProcessing = false;
		if( null != finishCallback )
		{
			finishCallback();
		}
	}
	
	/// <summary>
	/// Each Pop* converter deserializes one queued request and copies its fields into a sync entry
	/// with a fixed event_id.
	/// </summary>
	private PopInfo.SyncList PopStartGame( string kPacket )
	{
		PopReqPacket.StartGame kPopStartGame = kPacket.XMLDeserialize_ToObject<PopReqPacket.StartGame>();
		
		PopInfo.SyncList kSyncData = new PopInfo.SyncList();
		
		kSyncData.event_id = 1;
		kSyncData.stage_id = kPopStartGame.stage_id;
		kSyncData.boost_item_id = kPopStartGame.boost_item_id;
		
		return kSyncData;
	}
	
	private PopInfo.SyncList PopSuccessGame( string kPacket )
	{
		PopReqPacket.EndGame kPopEndGame = kPacket.XMLDeserialize_ToObject<PopReqPacket.EndGame>();
		
		PopInfo.SyncList kSyncData = new PopInfo.SyncList();
		
		kSyncData.event_id = 3;
		kSyncData.stage_id = kPopEndGame.stage_id;
		kSyncData.score = kPopEndGame.score;
		kSyncData.turn = kPopEndGame.turn;

		return kSyncData;
	}
	
	private PopInfo.SyncList PopFailedGame( string kPacket )
	{
		PopReqPacket.FailedGame kPopFailedGame = kPacket.XMLDeserialize_ToObject<PopReqPacket.FailedGame>();
		
		PopInfo.SyncList kSyncData = new PopInfo.SyncList();
		
		kSyncData.event_id = 4;
		kSyncData.stage_id = kPopFailedGame.stage_id;
		
		return kSyncData;
	}
	
	/// <summary>
	/// Only the event_id is sent for a continue; the deserialized packet is not used.
	/// </summary>
	private PopInfo.SyncList PopContinueGame( string kPacket )
	{
		PopReqPacket.ContinueGame kPopContinueGame = kPacket.XMLDeserialize_ToObject<PopReqPacket.ContinueGame>();
		
		PopInfo.SyncList kSyncData = new PopInfo.SyncList();
		
		kSyncData.event_id = 2;
		
		return kSyncData;
	}
	
	private PopInfo.SyncList PopUseItem( string kPacket )
	{
		PopReqPacket.UseItem kPopUseItem = kPacket.XMLDeserialize_ToObject<PopReqPacket.UseItem>();
		
		PopInfo.SyncList kSyncData = new PopInfo.SyncList();
		
		kSyncData.event_id = 5;
		kSyncData.item_id = kPopUseItem.item_id;
		
		return kSyncData;
	}
	
	/// <summary>
	/// Tutorial records go to their own list, tagged "start" or "end" by kind.
	/// </summary>
	private PopInfo.SyncTutorial PopStartTutorial( string kPacket )
	{
		PopReqPacket.StartTutorial kPopStartTutorial = kPacket.XMLDeserialize_ToObject<PopReqPacket.StartTutorial>();
		
		PopInfo.SyncTutorial kSyncData = new PopInfo.SyncTutorial();
		
		kSyncData.tutorial_id = kPopStartTutorial.tutorial_id;
		kSyncData.kind = "start";
		
		return kSyncData;
	}
	
	private PopInfo.SyncTutorial PopEndTutorial( string kPacket )
	{
		PopReqPacket.EndTutorial kPopEndTutorial = kPacket.XMLDeserialize_ToObject<PopReqPacket.EndTutorial>();
		
		PopInfo.SyncTutorial kSyncData = new PopInfo.SyncTutorial();
		
		kSyncData.tutorial_id = kPopEndTutorial.tutorial_id;
		kSyncData.kind = "end";
		
		return kSyncData;
	}
	
	/// <summary>
	/// Run converters follow the same pattern, with fixed event_ids 1 to 3 per RunInfoKind.
	/// </summary>
	private RunInfo.SyncList RunReqStartGame( string kPacket )
	{
		RunReqPacket.StartScenarioModeWithBoostItem kReqStartGame = kPacket.XMLDeserialize_ToObject<RunReqPacket.StartScenarioModeWithBoostItem>();
		
		RunInfo.SyncList kSyncData = new RunInfo.SyncList();
		kSyncData.event_id = 1;
		kSyncData.stage_num = kReqStartGame.stage_num;
		kSyncData.boost_items = kReqStartGame.boost_item_id_list;
		
		return kSyncData;
	}
	
	/// <summary>
	/// The result record carries a stage_id that is sent as stage_num.
	/// </summary>
	private RunInfo.SyncList RunReqResultGame( string kPacket )
	{
		RunInfo.EndScenarioModeResultInfo kEndResultInfo = kPacket.XMLDeserialize_ToObject<RunInfo.EndScenarioModeResultInfo>();
		
		RunInfo.SyncList kSyncData = new RunInfo.SyncList();
		kSyncData.event_id = 3;
		kSyncData.glass_bottle_id_list = kEndResultInfo.glass_bottle_id_list;
		kSyncData.is_clear = kEndResultInfo.is_clear;
		kSyncData.score = kEndResultInfo.score;
		kSyncData.stage_num = kEndResultInfo.stage_id;
		
		return kSyncData;
	}
	
	private RunInfo.SyncList RunReqContinueGame( string kPacket )
	{
		RunReqPacket.RelayScenarioMode kReqContinueGame = kPacket.XMLDeserialize_ToObject<RunReqPacket.RelayScenarioMode>();

		RunInfo.SyncList kSyncData = new RunInfo.SyncList();
		kSyncData.event_id = 2;
		kSyncData.id = kReqContinueGame.id;
		
		return kSyncData;
	}

	#region 에러 코드 시작
	/// <summary>
	/// Writes the mapped result into the ref argument and also returns it. Codes without a mapping
	/// become Unknown and leave their name in LastErrorMessage.
	/// </summary>
	internal NexusWebResult MakeWebResult(CommonType.ERROR_CODE errorCode, ref NexusWebResult result)
	{		
		switch (errorCode)
		{
		case CommonType.ERROR_CODE.ok: result = NexusWebResult.Ok; break;
		case CommonType.ERROR_CODE.invalid_param: result = NexusWebResult.InvalidParameters; break;
		case CommonType.ERROR_CODE.already_use_receipt: result = NexusWebResult.AlreadyUsedReceipt; break;
		case CommonType.ERROR_CODE.already_exist_nickname: result = NexusWebResult.DuplicateNickname; break;
		case CommonType.ERROR_CODE.already_doing_tutorial: result = NexusWebResult.AlreadyDoingTutorial; break;
		default: LastErrorMessage = errorCode.ToString(); result = NexusWebResult.Unknown; break;
		}
		
		return result;
	}	
	#endregion
}
