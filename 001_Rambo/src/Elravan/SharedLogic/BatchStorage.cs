using System.Collections.Generic;

namespace Elravan.SharedLogic
{
	/// <summary>
	/// Commands waiting to be sent. Consume hands out the waiting ones and keeps them as in flight
	/// until ClearConsumed; commands added meanwhile wait for the next batch.
	/// </summary>
	public class BatchStorage
	{
		private readonly List<BatchItem> _items = new List<BatchItem>();

		private readonly List<BatchItem> _consumed = new List<BatchItem>();

		public BatchStorage()
		{
		}

		/// <summary>
		/// The commands waiting, in flight ones not counted.
		/// </summary>
		public int Count
		{
			get { return _items.Count; }
		}

		public void Add(BatchItem item)
		{
			_items.Add(item);
		}

		public List<BatchItem> Consume()
		{
			var batch = new List<BatchItem>(_items);
			_consumed.AddRange(_items);
			_items.Clear();
			return batch;
		}

		public void ClearConsumed()
		{
			_consumed.Clear();
		}

		public void Clear()
		{
			_items.Clear();
			_consumed.Clear();
		}
	}
}
