/*
 * Static wrapper over GameCenterManager for one leaderboard and one achievement list. Init
 * registers the achievements and event listeners once, then starts the manager. Loading scores
 * takes two steps: LoadFriendScore or LoadGlobalScore requests the top ten and records which
 * collection was asked for. OnScoreListLoaded then caches the leaderboard and sets LoadedScore,
 * after which GetScore reads entries by rank. Loading the friend list likewise ends with
 * renderFriendsList set.
 */
using UnityEngine;
using System.Linq;

public static class GameCenter
{
	private static bool IsInited=false;

	private static string leaderBoardId = "com.mineto.lielonggaoshou.fenshu";
	private static string[] TEST_ACHIEVEMENT_ID = new string[] {"com.mineto.lielonggaoshou.100Score"};//成就

	public  static void Init()
	{
		// The guard stops listeners from being added twice, which would make each handler run
		// twice per event.
		if(!IsInited){
			for(int i = 0; i < TEST_ACHIEVEMENT_ID.Length; i++){
				GameCenterManager.registerAchievement(TEST_ACHIEVEMENT_ID[i]);
			}

			GameCenterManager.dispatcher.addEventListener("game_center_achievements_loaded", OnAchievementsLoaded);
			GameCenterManager.dispatcher.addEventListener("game_center_achievement_progress", OnAchievementProgress);
			GameCenterManager.dispatcher.addEventListener("game_center_achievements_reset", OnAchievementsReset);
			GameCenterManager.dispatcher.addEventListener("game_center_leader_board_score_loaded", OnLeaderBoarScoreLoaded);

			GameCenterManager.dispatcher.addEventListener("game_center_player_authenticated", OnAuth);
			GameCenterManager.dispatcher.addEventListener("game_center_player_authentification_failed", OnAuthFailed);
			GameCenterManager.dispatcher.addEventListener("game_center_friend_list_loaded", OnFriendListLoaded);
			GameCenterManager.init();
			IsInited=true;
		}
	}

	private static GCLeaderBoard loadedLeaderBoard;

	public static void  OnScoreListLoaded()
	{

		// This must follow a finished load request. Until it runs, loadedLeaderBoard stays unset
		// and GetScore has nothing to read.
		loadedLeaderBoard =  GameCenterManager.GetLeaderBoard(leaderBoardId);
		LoadedScore=true;
	}
    public static int hiScore=100;
    
	private static bool LoadedScore=false;
	private static GCCollectionType loadedCollection;
	public static bool GetLoadedScore(){
		return LoadedScore;
	}

	public static void LoadFriendScore(){
		
		loadedCollection=GCCollectionType.GCCollectionTypeFriendsOnly;
		// Requests ranks 1 to 10 of the all-time scores.
		GameCenterManager.loadScore(leaderBoardId, 1, 10,GCBoardTimeSpan.GCBoardTimeSpanAllTime,GCCollectionType.GCCollectionTypeFriendsOnly);

		
	}

	
	public static void LoadGlobalScore(){
		loadedCollection=GCCollectionType.GCCollectionTypeGlonal;
		GameCenterManager.loadScore(leaderBoardId, 1, 10,GCBoardTimeSpan.GCBoardTimeSpanAllTime,GCCollectionType.GCCollectionTypeGlonal);

		
	
	}
	public static GCScore GetScore(int i){
		// i is the rank, and the collection is whichever one the last Load call recorded. Calling
		// the friend and global loads back to back makes reads use the later one.
		return loadedLeaderBoard.GetScore(i,GCBoardTimeSpan.GCBoardTimeSpanAllTime,loadedCollection);
	}
	
	private static bool renderFriendsList=false;
	public static bool GetRenderFriendsList(){
		return renderFriendsList;
	}
	
	
	public static void ChalangeLeaberboard(string FriendId ){
		GameCenterManager.issueLeaderboardChallenge(leaderBoardId, "Your message here", FriendId);
	}
	
	
	public static void ChallengeAchievement(int AchivementID ,string FriendId ){
		// AchivementID indexes TEST_ACHIEVEMENT_ID. With a single entry, only 0 is in range.
		GameCenterManager.issueAchievementChallenge(TEST_ACHIEVEMENT_ID[AchivementID], "Your message here", FriendId);
		}

	public static void  LoadFriend(){
		GameCenterManager.RetrieveFriends();
	}
	private static void OnFriendListLoaded()
	{
		renderFriendsList=true;

	}

	public static void  Btn_ShowLeaderBoard(){
		GameCenterManager.showLeaderBoards();
	}
	
	public static void  Btn_ShowLeaderBoard_ID(){
		GameCenterManager.showLeaderBoard(leaderBoardId);
	}
	
	
	public static void  Btn_SetScore(int value){
		GameCenterManager.reportScore(value, leaderBoardId);
	}
	
	
	
	
	public static void Btn_GetScore(){
		GameCenterManager.getScore(leaderBoardId, GCBoardTimeSpan.GCBoardTimeSpanAllTime, GCCollectionType.GCCollectionTypeFriendsOnly);
	}
	
	public static void Btn_ShowAchievements(){
		GameCenterManager.showAchievements();
	}
	
	public static void  Btn_ResetAchievements(){
		GameCenterManager.resetAchievements();
	}
	
	public static void Btn_Achievement(float value,int id){
		// value is the progress handed to submitAchievement, and id uses the same index range as
		// above.
		GameCenterManager.submitAchievement(value, TEST_ACHIEVEMENT_ID[id], false);
	}
	
	public static void OnAchievementsLoaded(){
		UnityEngine.Debug.Log("Achievemnts was loaded from IOS Game Center");

	}
	
	public static void OnAchievementsReset(){
		UnityEngine.Debug.Log( "All  Achievemnts was reseted");
	}
	
	public static void OnAchievementProgress(CEvent e){
		UnityEngine.Debug.Log("OnAchievementProgress");

		// The as cast gives null when the event data is of another type.
		AchievementTemplate achievemnt  = e.data as AchievementTemplate;
		UnityEngine.Debug.Log( achievemnt.id + ":  " + achievemnt.progress.ToString() );
	
	}
	
	
	
	public static void OnLeaderBoarScoreLoaded(CEvent e){
		LeaderBoardScoreData data  = e.data as LeaderBoardScoreData;
	}
	public static void OnAuth(){
	}
	public static void OnAuthFailed(){
		// Only a failed sign-in shows a popup; OnAuth does nothing.
		IOSNativePopUpManager.showMessage("Game Cneter ", "Player auntification failed");
	}
}
