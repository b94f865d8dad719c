using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// The perk trees of the player's clan (clanPerksTrees.&lt;treeId&gt;.packs.&lt;packId&gt;.grades).
	/// The grades reached are kept under self.clanPerksTrees.&lt;treeId&gt;.&lt;packId&gt; (the grade index); a pack is
	/// open when it is a root of its tree or one of its previous packs has a grade.
	/// </summary>
	public class ClanPerksModule : HxObject
	{
		public Context context;

		public ClanPerksModule(EmptyObject empty)
		{
		}

		public ClanPerksModule(Context context)
		{
			this.context = context;
		}

		/// <summary>
		/// Takes the clan's trees as they stand (the grades already reached).
		/// </summary>
		public virtual void addInitialTree(object perksTrees)
		{
			context.storage._set(new Array(new object[] { "self", "clanPerksTrees" }), perksTrees ?? new DynamicObject());
		}

		public virtual void addGrade(string treeId, string packId, int gradeIndex)
		{
			if (!isPackAvailable(treeId, packId, null))
				throw HaxeException.wrap("Pack " + packId + " is not available");
			context.storage._set(new Array(new object[] { "self", "clanPerksTrees", treeId, packId }), gradeIndex);
		}

		public virtual object getGrade(string treeId, string packId, int gradeIndex)
		{
			Array grades = (Array)context.defs._get(new Array(new object[] { "clanPerksTrees", treeId, "packs", packId, "grades" }));
			return grades == null ? null : grades.__get(gradeIndex);
		}

		public virtual bool isPackAvailable(string treeId, string packId, object trees)
		{
			object tree = context.defs._get(new Array(new object[] { "clanPerksTrees", treeId }));
			if (tree == null)
				return false;
			Array roots = (Array)Reflect.field(tree, "rootPackIds");
			if (roots != null && roots.indexOf(packId, null) >= 0)
				return true;
			object reached = trees != null ? Reflect.field(trees, treeId) : context.storage._get(new Array(new object[] { "self", "clanPerksTrees", treeId }));
			Array prev = (Array)context.defs._get(new Array(new object[] { "clanPerksTrees", treeId, "packs", packId, "prefPackIds" }));
			for (int i = 0; prev != null && reached != null && i < prev.length; i++)
			{
				if (Reflect.hasField(reached, Runtime.toString(prev.__get(i))))
					return true;
			}
			return false;
		}

		public virtual void resetAllTrees()
		{
			context.storage._set(new Array(new object[] { "self", "clanPerksTrees" }), new DynamicObject());
		}
	}
}
