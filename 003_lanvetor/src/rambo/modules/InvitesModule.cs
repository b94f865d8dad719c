using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Friend invites and their rewards. Sent invites are kept under self.invites.sent; registered
	/// friends are self.invites.users (state 0, 1 once at invites.rewardLevel, 2 once its reward is
	/// taken); the claimed count rewards are indices in self.invites.claimedRewards.
	/// </summary>
	public class InvitesModule : HxObject
	{
		public Context context;

		public InvitesModule(EmptyObject empty)
		{
		}

		public InvitesModule(Context context)
		{
			this.context = context;
		}

		public virtual void inviteFbFriends(string requestId, Array userIds)
		{
			object max = context.defs._get(new Array(new object[] { "invites", "maxCount" }));
			for (int i = 0; i < userIds.length; i++)
			{
				object sent = context.storage._get(new Array(new object[] { "self", "invites", "sent" }));
				int count = sent == null ? 0 : Reflect.fields(sent).length;
				if (max != null && count >= Runtime.toInt(max))
					break;
				context.storage._set(new Array(new object[] { "self", "invites", "sent", Runtime.toString(userIds.__get(i)) }), requestId);
			}
		}

		/// <summary>
		/// The count rewards (invites.byCount) that the registered friends (self.invites.users)
		/// have reached and that are not yet in self.invites.claimedRewards.
		/// </summary>
		public virtual int getRegisterRewardCount()
		{
			Array byCount = (Array)context.defs._get(new Array(new object[] { "invites", "byCount" }));
			int users = countUsers(-1);
			int count = 0;
			for (int i = 0; byCount != null && i < byCount.length; i++)
			{
				if (users >= Runtime.toInt(Reflect.field(byCount.__get(i), "userCount")) && !isClaimed(i))
					count++;
			}
			return count;
		}

		/// <summary>
		/// Friends who reached invites.rewardLevel (state 1 in self.invites.users) and whose reward waits.
		/// </summary>
		public virtual int getLevelRewardCount()
		{
			return countUsers(1);
		}

		/// <summary>
		/// Gives the count reward invites.byCount[rewardIdx] once enough friends registered, once.
		/// </summary>
		public virtual void claimRegisterReward(int rewardIdx)
		{
			object def = ((Array)context.defs._get(new Array(new object[] { "invites", "byCount" }))).__get(rewardIdx);
			if (def == null || isClaimed(rewardIdx) || countUsers(-1) < Runtime.toInt(Reflect.field(def, "userCount")))
				throw HaxeException.wrap("No register reward to claim");
			Array claimed = (Array)context.storage._get(new Array(new object[] { "self", "invites", "claimedRewards" }));
			Array next = claimed == null ? new Array<object>() : claimed.copy();
			next.push(rewardIdx);
			context.storage._set(new Array(new object[] { "self", "invites", "claimedRewards" }), next);
			giveReward(Reflect.field(def, "reward"), InviteRewardType.Register);
		}

		/// <summary>
		/// Gives invites.byLevel for a friend in state 1 and moves the friend to state 2.
		/// </summary>
		public virtual void claimLevelReward(string userId)
		{
			object state = context.storage._get(new Array(new object[] { "self", "invites", "users", userId }));
			if (state == null || Runtime.toInt(state) != 1)
				throw HaxeException.wrap("No level reward for " + userId);
			context.storage._set(new Array(new object[] { "self", "invites", "users", userId }), 2);
			giveReward(context.defs._get(new Array(new object[] { "invites", "byLevel" })), InviteRewardType.Level);
		}

		private void giveReward(object reward, InviteRewardType type)
		{
			if (Reflect.hasField(reward, "hero"))
			{
				object hero = Reflect.field(reward, "hero");
				context.modules.heroes.addHero(Runtime.toString(Reflect.field(hero, "id")), Reflect.field(hero, "boost"));
			}
			else if (Reflect.hasField(reward, "real"))
				context.modules.player.addResources(new DynamicObject(new int[0], new object[0], new int[] { 1269255006 }, new double[] { Runtime.toDouble(Reflect.field(reward, "real")) }), ResourceChangeReason.InviteReward(type));
			else if (Reflect.hasField(reward, "chest"))
			{
				object chest = Reflect.field(reward, "chest");
				object count = Reflect.field(chest, "count");
				context.modules.chests.addChests(Runtime.toString(Reflect.field(chest, "id")), count == null ? 1 : Runtime.toInt(count), ChestAddReason.Invite);
			}
		}

		private bool isClaimed(int rewardIdx)
		{
			Array claimed = (Array)context.storage._get(new Array(new object[] { "self", "invites", "claimedRewards" }));
			for (int i = 0; claimed != null && i < claimed.length; i++)
			{
				if (Runtime.toInt(claimed.__get(i)) == rewardIdx)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Friends in self.invites.users with the given state, or all of them for -1.
		/// </summary>
		private int countUsers(int state)
		{
			object users = context.storage._get(new Array(new object[] { "self", "invites", "users" }));
			Array ids = users == null ? new Array<object>() : Reflect.fields(users);
			int count = 0;
			for (int i = 0; i < ids.length; i++)
			{
				if (state < 0 || Runtime.toInt(Reflect.field(users, Runtime.toString(ids.__get(i)))) == state)
					count++;
			}
			return count;
		}
	}
}
