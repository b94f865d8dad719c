using System;
using System.Reflection;
using haxe.root;
using Rambo.Tests.Start;

namespace Rambo.Tests.Clans
{
    /// <summary>
    /// The steps the clan tests share: the serialized fields a screen's prefab wires, read as the
    /// screen's own buttons would reach them, and a restored dock, which clans need.
    /// </summary>
    internal static class ClanSteps
    {
        public static T Field<T>(object owner, string name)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>
        /// The new player's base has no dock; both sides are given a restored one.
        /// </summary>
        public static void GiveDock(StartedGame game)
        {
            var dock = new Array<object>(new object[] { "self", "levels", "dock" });
            Field<rambo.Context>(game.Logic, "_context").storage._set(dock, 0);
            game.Server.Host.GetPlayer(game.Logic.Data.self.userId).Logic.storage._set(dock, 0);
        }

        /// <summary>
        /// Creates a clan from the clan dialog's create tab, as the player does, under a name
        /// of its own (the server keeps clans across tests).
        /// </summary>
        public static string CreateClan(StartedGame game)
        {
            var name = "Clan " + Guid.NewGuid().ToString("N").Substring(0, 8);
            GiveDock(game);
            var dialog = game.GuiManager.Show<Rambo.Gui.Controllers.Clans.ClanDialog>(Elravan.Gui.DisplayMode.AddAbove);
            dialog.Init();
            dialog.OnAllianceClicked();
            var create = Field<object>(dialog, "_editClan");
            Field<Rambo.Gui.Controllers.Elements.CustomInputField>(create, "_nameField").Text = name;
            Call(create, "OnUpdateClicked");
            game.Sync();
            game.RunUntil(() => game.Logic.Clan != null);
            return name;
        }
    }
}
