using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Friend invites and their rewards. Sent invites are kept under self.invites.sent; rewards
	/// earned by registered and levelled-up friends wait under self.invites.registerRewards (a
	/// count) and self.invites.levelRewards (by user id) until claimed.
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

		public virtual int getRegisterRewardCount()
		{
			object v = context.storage._get(new Array(new object[] { "self", "invites", "registerRewards" }));
			return v == null ? 0 : Runtime.toInt(v);
		}

		public virtual int getLevelRewardCount()
		{
			object v = context.storage._get(new Array(new object[] { "self", "invites", "levelRewards" }));
			return v == null ? 0 : Reflect.fields(v).length;
		}

		/// <summary>
		/// Gives the register reward of the given index (invites.registerRewards) for one waiting
		/// registered friend.
		/// </summary>
		public virtual void claimRegisterReward(int rewardIdx)
		{
			int count = getRegisterRewardCount();
			if (count <= 0)
				throw HaxeException.wrap("No register reward to claim");
			object reward = ((Array)context.defs._get(new Array(new object[] { "invites", "registerRewards" }))).__get(rewardIdx);
			context.modules.player.addResources(reward, ResourceChangeReason.InviteReward(InviteRewardType.Register));
			context.storage._set(new Array(new object[] { "self", "invites", "registerRewards" }), count - 1);
		}

		public virtual void claimLevelReward(string userId)
		{
			if (context.storage._get(new Array(new object[] { "self", "invites", "levelRewards", userId })) == null)
				throw HaxeException.wrap("No level reward for " + userId);
			context.modules.player.addResources(context.defs._get(new Array(new object[] { "invites", "levelReward" })), ResourceChangeReason.InviteReward(InviteRewardType.Level));
			context.storage._delete(new Array(new object[] { "self", "invites", "levelRewards", userId }));
		}
	}
}
