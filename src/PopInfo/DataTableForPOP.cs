/*
 * Defines serializable data holders for the pop game: Game bundles its property, item, character
 * and stage lists, events, tutorial, packages, friend positions and ad times, which
 * PopAdsUpdateTime holds as three longs.
 */
using System;

namespace PopInfo
{
	#region DataTable
	[Serializable]
	public class Game {//포 게임 룰렛 팝게임  
		public Property property;
		public Item[] item_list;
		public Character[] character_list;
		public Stage[] stage_list;
		public BonusStage[] bonus_stage_list;            
		public EventTime event_time;                      
		public Tutorial tutorial;                          
		/// <summary>
		/// Shares its type with the common module's heart record.
		/// </summary>
		public CommonInfo.FacebookFriendHeart facebook_friend_heart;
		public Product30DaysPackage product_30days_package;
		public ProductSuperPackage product_super_package;
		public FriendsInfo[] friends_position;
		public PopAdsUpdateTime pop_ads_update_time;
	}

	[Serializable]
	public class PopAdsUpdateTime { //유튜브, 하트 광고
		public long continue_game;
		public long request_heart;
		public long clam_shop_01;
	}

	#endregion
}
