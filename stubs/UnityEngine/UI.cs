/*
 * Engine stand-in (Unity cannot be had here): the UI components that the game's scripts use. Layout
 * groups place their children each frame, top-left anchored as Unity does: a cell x from the left
 * and y from the top gets offsetMin (x, -y-h), offsetMax (x+w, -y) and a rect of w x h.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Color color = new Color(0, 0, 0, 1);
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Scrollbar : Behaviour
	{
		public float value;
	}

	public class Button : Behaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		internal override void Cloned()
		{
			onClick = new ButtonClickedEvent();
		}

		public class ButtonClickedEvent
		{
			List<Action> listeners = new List<Action>();

			public void AddListener(Action listener)
			{
				listeners.Add(listener);
			}

			public void Invoke()
			{
				foreach (Action listener in listeners.ToArray())
					listener();
			}
		}
	}

	public abstract class LayoutGroup : Behaviour
	{
		public RectOffset padding;

		internal void Place()
		{
			int i = 0;
			foreach (Transform child in transform)
			{
				RectTransform r = (RectTransform)child;
				Rect cell = Cell(i++, r);
				r.offsetMin = new Vector2(cell.x, -cell.y - cell.height);
				r.offsetMax = new Vector2(cell.x + cell.width, -cell.y);
				r.rect = new Rect(cell.width, cell.height);
			}
		}

		internal abstract Rect Cell(int i, RectTransform child);
	}

	public class HorizontalLayoutGroup : LayoutGroup
	{
		public float spacing;
		float next;

		internal override Rect Cell(int i, RectTransform child)
		{
			if (i == 0)
				next = padding.left;
			Rect cell = new Rect(child.rect.width, child.rect.height) { x = next, y = padding.top };
			next += cell.width + spacing;
			return cell;
		}
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

		public Vector2 cellSize, spacing;
		public Constraint constraint;
		public int constraintCount;

		internal override Rect Cell(int i, RectTransform child)
		{
			int columns = constraint == Constraint.FixedColumnCount ? constraintCount : int.MaxValue;
			return new Rect(cellSize.x, cellSize.y)
			{
				x = padding.left + i % columns * (cellSize.x + spacing.x),
				y = padding.top + i / columns * (cellSize.y + spacing.y)
			};
		}
	}
}
