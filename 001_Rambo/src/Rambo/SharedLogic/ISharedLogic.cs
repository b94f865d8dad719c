/*
 * Game-level shared logic contract built on ISharedLogicBase with the game's command, query,
 * definition and state types. It adds events for executed commands, clan changes and clan server
 * commands, offers, chests and opponent changes. Changes enter through ApplyChanges and
 * ApplyClanChanges, and SetClanData supplies the data behind Clan. SwitchToSelf and SwitchToOther
 * each take a state JSON string. Two tick schedulers are exposed, a global one and one for the
 * map.
 */
using System;
using System.Collections.Generic;
using Elravan.Auth;
using Elravan.Common;
using Elravan.Gui;

using Elravan.Server;
using Elravan.SharedLogic;
using Elravan.Utils;
using lanvetor;
using rambo.battle.skills;
using UnityEngine;
using rambo.battle;
using rambo;
using JsonFx.Json;
using lanvetor.rambo.gameData;
using lanvetor.rambo.defData;
using lanvetor.rambo.clanData;
using lanvetor.rambo;
using Rambo.Mellano;



namespace Rambo.SharedLogic
{
	public interface ISharedLogic : ISharedLogicBase<GameCommandAPI, QueryAPI, DefData, GameData>, IServices
	{
		event Action CommandExecuted;
        event Action<ClanData> ClanChanged;
        /// <summary>
        /// Clan server commands report through three events, execute, complete and error, each
        /// passing the ServerCommandTask involved.
        /// </summary>
        event Action<ServerCommandTask> ClanCommandExecute;
        event Action<ServerCommandTask> ClanCommandComplete;
        event Action<ServerCommandTask> ClanCommandError;
		event Action<string> ClanJoined;
		event Action<int> ClanDonateLevelReached;
        event Action<ClanData, bool, int[]> ClanRemoved;
        event Action<string> ClanCreateError;
        event Action ClanRequestRejected;
		event Action<string,List<AddConsumablesResult>> OfferConsumablesAdded;
        event Action<string,OpenChestResult> OfferHeroAdded;
        event Action<string, int, ChestAddReason> ChestAdded;
		event Action<string,int,int,int> OpponentChanged;


		ServerCommandAPI<ServerCommandTask> ServerCommands { get; }
		ClanData Clan { get; }

		/// <summary>
		/// These methods take untyped objects, so the shape of the change and clan data is checked
		/// by the implementer, not by the compiler.
		/// </summary>
		void ApplyChanges(object changes);
        void ApplyClanChanges(object clanChanges);
		void SetClanData(object clanData);

		Defs ConvertDefs();
		InitState ConvertState();

		SkillDef GetBattleHeroSkillDef(string skillId);

		void SwitchToSelf(string stateJson);
		void SwitchToOther(string stateJson);

        ITickScheduler GlobalTicks{ get;  }
        ITickScheduler MapTicks { get; }

        

    }
}
