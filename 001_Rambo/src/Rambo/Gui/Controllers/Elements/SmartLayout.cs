/*
 * Lays out a given number of child elements in a centered grid inside a RectTransform. Init clears
 * existing children and picks a column count and scale from the serialized entries by capacity. It
 * then spaces rows and columns to fill the rect, capped by the scaled element size plus the max
 * margin. Subclasses supply the base element size and create each element by index, which runs row
 * by row from the top left.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	// Обеспечивает нужное масштабирование и расположение элементов
	// Центрирует все элементы
	public abstract class SmartLayout: MonoBehaviour
	{
		[SerializeField]
		Vector2 _maxMargin;
		[SerializeField]
		protected RectTransform _rectTransform;
		[SerializeField]
		SmartLayoutElementEntry[] _columns;

		protected void Init(int capacity)
		{
			Clear();
			var spaceSpriteEntry = GetSpaceSpriteEntry(capacity);
			float elementsScale = spaceSpriteEntry.Scale;
			int columns = spaceSpriteEntry.Columns;
			int rows = Mathf.CeilToInt((float)capacity / columns);

			Vector2 elementSize = GetSize();
			var dSize = _rectTransform.sizeDelta;
			// Elements spread edge to edge across the rect but sit no further apart than one
			// scaled element plus the margin; e.g. width 400, element 100, scale 1 and 3 columns
			// give min(150, 100 + margin).
			float dx = Mathf.Min((dSize.x - elementSize.x * elementsScale) / (columns - 1), elementSize.x * elementsScale + _maxMargin.x);
			float dy = Mathf.Min((_rectTransform.sizeDelta.y - elementSize.y * elementsScale) / (rows - 1), elementSize.y * elementsScale + _maxMargin.y);

			float startY = dy * (rows - 1) / 2.0f;
			int index = 0;
			for (int i = 0; i < rows; i++)
			{
				int elementsCount = Mathf.Min(capacity - i * columns, columns);
				float startX = -dx * (elementsCount - 1) / 2.0f;
				for (int j = 0; j < elementsCount; j++)
				{
					GameObject newSpace = CreateElement(index++);
					newSpace.transform.localPosition = new Vector3(startX + dx * j, startY - i * dy);
					newSpace.transform.localScale = Vector3.one * elementsScale;
				}
			}
		}

		/// <summary>
		/// Walks the entries from the last one down and keeps each whose MaxCapacity still fits, so
		/// with ascending MaxCapacity the smallest fitting entry wins; if even the last entry is
		/// too small, it is still returned.
		/// </summary>
		SmartLayoutElementEntry GetSpaceSpriteEntry(int capacity)
		{
			var lastEntry = _columns[_columns.Length - 1];
			for (int i = _columns.Length - 1; i >= 0; i--)
			{
				if (capacity <= _columns[i].MaxCapacity)
				{
					lastEntry = _columns[i];
				}
				else
				{
					break;
				}
			}
			return lastEntry;
		}

		private void Clear()
		{
			_rectTransform.RemoveAllChildren(p => true);
		}

		protected abstract Vector2 GetSize();

		protected abstract GameObject CreateElement(int index);

		[Serializable]
		public class SmartLayoutElementEntry
		{
			public int MaxCapacity;
			public int Columns;
			public float Scale;
		}
	}
}
