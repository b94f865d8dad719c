/*
 * Wraps selected CommandAPI commands so their results go to the server as one batch through
 * ProcessingQueue, and returns the SendBatchTask. ClaimFreeChest also starts an OpenChestTask for
 * the chest.
 */
namespace Rambo.SharedLogic
{
	using System;
	using System.Security.Cryptography;
    using Gui;
    using haxe.root;
    using Elravan.Notifications;
    using Elravan.Server;
    using Elravan.SharedLogic;
    using lanvetor;
    using lanvetor.rambo.gameData;

    /// <summary>
	/// Объект, предоставляющий через себя доступ к командам API, оперирующим с данными игрока.
	/// </summary>
	public class GameCommandAPI : CommandAPI
	{
        public GameCommandAPI(Func<string, haxe.root.Array, object> executor, ProcessingQueue processing)
	        : base(executor)
        {
	        _processing = processing;
        }

        public OpenChestTask ClaimFreeChest(ISharedLogic logic, GuiManager guiManager, DataCenter dataCenter, string chestId)
        {
            ClaimFreeChest();

            var task = new OpenChestTask(logic, guiManager, dataCenter);
            // This is read after the claim above. When the regular free chest total is exactly 2,
            // finishing the task registers local notifications.
            if (logic.Data.self.freeChest.regular.totalCount == 2)
            {
                task.Complete += _ => LocalNotificationManager.Instance.RegisterForLocalNotification();
            }
            task.InitOpenChest(chestId);
            task.Start();

            return task;
        }

        public SendBatchTask OpenGlobalMapCell(string cellId, bool spendReal)
        {
            // Same pattern as the other wrappers: the base command runs inside
            // ExecuteAndSendBatch.
            return ExecuteAndSendBatch(() => base.OpenGlobalMapCell(cellId, spendReal));
        }

        public SendBatchTask ChangeEnemy(string cellId)
        {
	        return ExecuteAndSendBatch(() => base.ChangeEnemy(cellId));
        }

        public SendBatchTask TickTournamentEnd()
        {
	        return ExecuteAndSendBatch(() => base.TickTournamentEnd());
        }

        public SendBatchTask ExecuteAndSendBatch(Action command, bool single = false)
        {
            // With single set, anything already queued is sent first, so it goes out before this
            // command's batch.
            if (single)
            {
                _processing.SendBatch();
            }

            // Auto sending is paused so the command's output stays in one batch, then turned back
            // on, even if the command throws.
            _processing.SetAutoSending(false);
            try
            {
                command();
                // The returned task belongs to the batch sent right after the command.
                var task = _processing.SendBatch();
                return task;
            }
            finally
            {
                _processing.SetAutoSending(true);
            }
        }

        private readonly ProcessingQueue _processing;
	}
}
