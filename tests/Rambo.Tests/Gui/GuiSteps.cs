using System;
using System.Collections.Generic;
using System.Reflection;
using Rambo.Tests.Start;

namespace Rambo.Tests.Gui
{
    /// <summary>Steps shared by the screen jobs' tests: reading what a screen's parts hold.</summary>
    internal static class GuiSteps
    {
        /// <summary>A non-public field of a screen or of one of its parts, as its prefab wires it.</summary>
        public static T Get<T>(object target, string field)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (info != null)
                {
                    return (T)info.GetValue(target);
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>The commands the server has received from the started game's player.</summary>
        public static List<string> ServerCommands(StartedGame game)
        {
            return game.Server.Host.GetPlayer(game.Logic.Data.self.userId).Commands;
        }

        /// <summary>Taps the screen's tab at index: its button selects it and runs the handler its prefab wires to it.</summary>
        public static void Tab(object screen, int index)
        {
            Get<Rambo.Gui.DialogTabsManager>(screen, "_tabsManager").Tabs[index].Button.onClick.Invoke();
        }

        /// <summary>Runs a screen's [EventHandler] method, as the button or tab wired to it in the prefab does.</summary>
        public static void Click(object screen, string handler, params object[] args)
        {
            for (var type = screen.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (method != null)
                {
                    method.Invoke(screen, args);
                    return;
                }
            }
            throw new MissingMethodException(screen.GetType().Name, handler);
        }
    }
}
