/*
 * Adds an enemy id and the reward at stake to clan battle data. Both are read from a dynamic value
 * at construction and then kept current by path-based change dispatch. Dispatch first lets the
 * base class try the path. If the base class does not handle it, Dispatch pops one key. When that
 * key is the last segment, it replaces the whole field and raises the matching event. Otherwise it
 * forwards the remaining path into the reward object. Unknown keys are pushed back and false is
 * returned, so the caller sees the path unchanged.
 */
using elravan.clientapi;
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData
{
	public class ClanMemberBattleData : ClanBattleData, IDispatcher
	{
		public ClanMemberBattleData(object value) : base(value)
		{
			_battleReward = new BattleRewardAtStake(haxe.lang.Runtime.getField(value, "battleReward", 2141130439, true));
			_enemyId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "enemyId", 1394242627, true));
		}

		public event Action<string> enemyIdChanged;
		public event Action<BattleRewardAtStake> battleRewardChanged;

		public string enemyId
		{
			get
			{
				return _get_enemyId();
			}
		}

		public BattleRewardAtStake battleReward
		{
			get
			{
				return _get_battleReward();
			}
		}

		protected BattleRewardAtStake _get_battleReward()
		{
			return _battleReward;
		}

		protected string _get_enemyId()
		{
			return _enemyId;
		}

		public override bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
		{
			if (base.Dispatch(path, value))
			{
				return true;
			}
			string text = path.Pop();
			// True when more path segments remain below this key, meaning the change targets
			// something nested inside the field.
			bool flag = path.Count > 0;
			switch (text)
			{
				case "battleReward":
				{
					if (!flag)
					{
						_battleReward = new BattleRewardAtStake(value);
						if (battleRewardChanged != null)
						{
							battleRewardChanged(_battleReward);
						}
					}
					else
					{
						battleReward.Dispatch(path, value);
					}
					break;
				}
				case "enemyId":
				{
					if (!flag)
					{
						_enemyId = haxe.lang.Runtime.toString(value);
						if (enemyIdChanged != null)
						{
							enemyIdChanged(_enemyId);
						}
					}
					else
					{
						// The enemy id is a plain string with nothing nested to update, so a
						// deeper path cannot be applied.
						throw new Exception("Invalid change dispatch: enemyId");
					}
					break;
				}
				default:
				{
					path.Push(text);
					return false;
				}
			}
			return true;
		}

		protected BattleRewardAtStake _battleReward;

		protected string _enemyId;

		private static Dictionary<string, int> en;
	}
}
