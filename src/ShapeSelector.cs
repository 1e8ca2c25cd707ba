using System;
using Torrimex.Navsuite.UICanvas;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.SharedUI
{
	/// <summary>
	/// Class used to hold and delegate to several IShapes, and select one to be drawn.
	/// By default it just holds the shapes in an array, but you can impose other
	/// selection rules via various constructors. The delegate ShapeIndex will select
	/// the actual shape.
	/// </summary>
	public class ShapeSelector : IShape
	{
		private IShape[] _Shapes;
		private IShape _Current;
		private ShapeIndex _ShapeIndexCallback = null;

		public ShapeSelector(params IShape[] shapes)
		{
			_Shapes = shapes;
		}

		public ShapeSelector(ShapeIndex shapeSelectionMethod, params IShape[] shapes)
		{
			_ShapeIndexCallback = shapeSelectionMethod;
			_Shapes = shapes;
		}

		public IShape Current()
		{
			if (_ShapeIndexCallback != null)
			{
				// With a callback the selection is recomputed on every access, so a Select call is
				// overridden at the next use.
				_Current = _Shapes[_ShapeIndexCallback()];
			}
			return _Current;
		}

		public void Select(int i)
		{
			// No range check; an index outside the array throws.
			_Current = _Shapes[i];
		}

		/// <summary>
		/// Without a callback and before any Select, Current returns null and this call throws.
		/// </summary>
		public bool Contains(IGlobeContext g, GlobePoint pos) { return Current().Contains(g, pos); }

		public void OnRemove()
		{
			for (int i = 0; i < _Shapes.Length; i++)
			{
				// Every held shape is told about removal and moved below, not just the selected
				// one.
				_Shapes[i].OnRemove();
			}
		}

		public string Label
		{
			get
			{
				return Current().Label;
			}
			set
			{
				Current().Label = value;
			}
		}


		public void Move(GlobePoint pos)
		{
			for (int i = 0; i < _Shapes.Length; i++)
			{
				_Shapes[i].Move(pos);
			}
		}

		public void Draw(IGlobeContext g)
		{
			Current().Draw(g);
		}

	}


	/// <summary>
	/// Moves to child shape Position property - different from ShapeSelector generic class
	/// in that this one delegates to child shape 'IPosition'. If U try to use ShapeSelector
	/// for boatshape contains method used is probably not what U might expect.
	/// </summary>
	public class BoatShapeSelector : ShapeSelector, IBoatShape
	{
		public BoatShapeSelector(ShapeIndex shapeSelectionMethod, params IBoatShape[] shapes)
			: base(shapeSelectionMethod, shapes)
		{
		}

		public GlobePoint Position
		{
			get
			{
				// The cast holds because the constructor only accepts IBoatShape children.
				return ((IBoatShape)Current()).Position;
			}
			set
			{
				((IBoatShape)Current()).Move(value);
			}
		}

	}


}
