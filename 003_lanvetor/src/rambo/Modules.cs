/*
 * Builds every game module for one context and keeps each one in a public field. The constructor
 * first registers itself as context.modules and then creates the modules one at a time. A module
 * constructor that reads context.modules therefore sees the fields assigned before it and null for
 * those after it. One ConditionProcessor is made up front and handed to both ContractsModule and
 * AchievementsModule, so the two share it, and no field keeps it. Moving a line in the constructor
 * changes which modules exist when each one is built.
 */
using System;
namespace rambo
{
	/// <summary>
	/// The game's modules over one context, reached as context.modules.X. They are built in an
	/// order where each finds the ones its constructor registers with already there.
	/// </summary>
	public class Modules : global::haxe.lang.HxObject
	{
		public Modules(global::rambo.Context context)
		{
			// Assigned before any module is made, so a constructor that goes through
			// context.modules gets this object even though most of its fields are still null.
			context.modules = this;
			// Kept only in a local: after the constructor it can be reached just through the
			// contracts and achievements modules that receive it.
			global::rambo.modules.ConditionProcessor conditions = new global::rambo.modules.ConditionProcessor(context);
			// Random and player come first, so every module built after them finds both already
			// set.
			this.random = new global::rambo.modules.RandomModule(context);
			this.player = new global::rambo.modules.PlayerModule(context);
			this.resourceExchange = new global::rambo.modules.ResourceExchangeModule(context);
			this.restrictions = new global::rambo.modules.RestrictionsModule(context);
			this.perks = new global::rambo.modules.PerksModule(context);
			this.timeZone = new global::rambo.modules.TimeZoneModule(context);
			this.map = new global::rambo.modules.MapModule(context);
			this.obstacles = new global::rambo.modules.ObstaclesModule(context);
			this.research = new global::rambo.modules.ResearchModule(context);
			this.units = new global::rambo.modules.UnitsModule(context);
			this.heroes = new global::rambo.modules.HeroesModule(context);
			this.chests = new global::rambo.modules.ChestsModule(context);
			this.prizes = new global::rambo.modules.PrizesModule(context);
			this.battleReports = new global::rambo.modules.BattleReportsModule(context);
			this.globalMap = new global::rambo.modules.GlobalMapModule(context);
			this.battle = new global::rambo.modules.BattleModule(context);
			this.clan = new global::rambo.modules.ClanModule(context);
			this.clanPerks = new global::rambo.modules.ClanPerksModule(context);
			// Gets the same ConditionProcessor instance that achievements gets further down.
			this.contracts = new global::rambo.modules.ContractsModule(context, conditions);
			this.offers = new global::rambo.modules.OffersModule(context);
			this.sales = new global::rambo.modules.SalesModule(context);
			this.buffs = new global::rambo.modules.BuffsModule(context);
			this.invites = new global::rambo.modules.InvitesModule(context);
			this.videoOffers = new global::rambo.modules.VideoOfferModule(context);
			this.tournament = new global::rambo.modules.TournamentModule(context);
			this.blackMarket = new global::rambo.modules.BlackMarketModule(context);
			this.advices = new global::rambo.modules.AdvicesModule(context);
			this.missions = new global::rambo.modules.MissionsModule(context);
			this.achievements = new global::rambo.modules.AchievementsModule(context, conditions);
			// Built last, so when its constructor runs every other field here is already assigned.
			this.tutorial = new global::rambo.modules.TutorialModule(context);
		}
		
		
		/// <summary>
		/// Each field is set once, by the constructor; nothing in this class changes it afterwards.
		/// </summary>
		public global::rambo.modules.RandomModule random;
		
		public global::rambo.modules.PlayerModule player;
		
		public global::rambo.modules.ResourceExchangeModule resourceExchange;
		
		public global::rambo.modules.RestrictionsModule restrictions;
		
		public global::rambo.modules.PerksModule perks;
		
		public global::rambo.modules.TimeZoneModule timeZone;
		
		public global::rambo.modules.MapModule map;
		
		public global::rambo.modules.ObstaclesModule obstacles;
		
		public global::rambo.modules.ResearchModule research;
		
		public global::rambo.modules.UnitsModule units;
		
		public global::rambo.modules.HeroesModule heroes;
		
		public global::rambo.modules.ChestsModule chests;
		
		public global::rambo.modules.PrizesModule prizes;
		
		public global::rambo.modules.BattleReportsModule battleReports;
		
		public global::rambo.modules.GlobalMapModule globalMap;
		
		public global::rambo.modules.BattleModule battle;
		
		public global::rambo.modules.ClanModule clan;
		
		public global::rambo.modules.ClanPerksModule clanPerks;
		
		public global::rambo.modules.ContractsModule contracts;
		
		public global::rambo.modules.OffersModule offers;
		
		public global::rambo.modules.SalesModule sales;
		
		public global::rambo.modules.BuffsModule buffs;
		
		public global::rambo.modules.InvitesModule invites;
		
		public global::rambo.modules.VideoOfferModule videoOffers;
		
		public global::rambo.modules.TournamentModule tournament;
		
		public global::rambo.modules.BlackMarketModule blackMarket;
		
		public global::rambo.modules.AdvicesModule advices;
		
		public global::rambo.modules.MissionsModule missions;
		
		public global::rambo.modules.AchievementsModule achievements;
		
		public global::rambo.modules.TutorialModule tutorial;
		
	}
}
