using System.Linq;
using GameServer;
using Rambo.Models;
using Rambo.Tests.Start;

namespace Rambo.Tests.Models
{
    /// <summary>Steps the models' job tests share, over a started game.</summary>
    internal static class ModelsGame
    {
        /// <summary>The player as the server keeps it.</summary>
        public static ServerPlayer ServerPlayer(this StartedGame game)
        {
            return game.Server.Host.GetPlayer(game.Logic.Data.self.userId);
        }

        /// <summary>Sends the commands run so far and says whether the server took the named one.</summary>
        public static bool ServerTook(this StartedGame game, string command)
        {
            game.Sync();
            return game.ServerPlayer().Commands.Contains(command);
        }

        public static IMapItemModel Item(this StartedGame game, string defId)
        {
            return game.DataCenter.MapModel.GetMapItems().First(i => i.DefId == defId);
        }
    }
}
