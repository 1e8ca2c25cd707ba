using System;
using System.Collections.Generic;
using System.Drawing;

using Torrimex.Navsuite.SharedUI;

namespace Torrimex.Navsuite.UICanvas
{
	/// <summary>
	/// The colour palettes of the UI as ARGB values by palette index; one of them is selected.
	/// </summary>
	public static class Palette
	{
		/// <summary>
		/// Stores argb as palette p, replacing any earlier one.
		/// </summary>
		public static void Create(PaletteEnum p, int[] argb)
		{
			_Palettes[p] = argb;
		}
		/// <summary>
		/// Pens and brushes made after this take the colours of p.
		/// </summary>
		public static void Select(PaletteEnum p)
		{
			_Selected = p;
		}
		/// <summary>
		/// The colour of index in the selected palette; transparent outside its entries.
		/// </summary>
		public static Color GetColor(int index)
		{
			int[] argb;
			if(!_Palettes.TryGetValue(_Selected, out argb) || index < 0 || index >= argb.Length)
				return Color.Transparent;
			return Color.FromArgb(argb[index]);
		}

		private static readonly Dictionary<PaletteEnum, int[]> _Palettes = new Dictionary<PaletteEnum, int[]>();
		private static PaletteEnum _Selected;
	}

	/// <summary>
	/// One pen per palette index, in the selected palette's colours.
	/// </summary>
	public class PenSet : IDisposable
	{
		public PenSet(int[] paletteIndices)
		{
			_Indices = paletteIndices;
			_Pens = new Pen[paletteIndices.Length];
		}
		/// <summary>
		/// Makes the pens again in the selected palette's colours. A new pen keeps the style of the
		/// one it replaces, which is disposed.
		/// </summary>
		public void CreatePens()
		{
			for(int i = 0; i < _Pens.Length; i++)
			{
				Color c = Palette.GetColor(_Indices[i]);
				Pen old = _Pens[i];
				Pen p = old == null ? new Pen(c) : (Pen)old.Clone();
				p.Color = c;
				_Pens[i] = p;
				if(old != null)
					old.Dispose();
			}
		}
		/// <summary>
		/// The pen of set position i.
		/// </summary>
		public Pen this[int i]
		{
			get{return _Pens[i];}
		}
		#region IDisposable Members
		public void Dispose()
		{
			foreach(Pen p in _Pens)
				if(p != null)
					p.Dispose();
		}
		#endregion

		private readonly int[] _Indices;
		private readonly Pen[] _Pens;
	}

	/// <summary>
	/// One solid brush per palette index, in the selected palette's colours.
	/// </summary>
	public class BrushSet : IDisposable
	{
		public BrushSet(int[] paletteIndices)
		{
			_Indices = paletteIndices;
			_Brushes = new SolidBrush[paletteIndices.Length];
		}
		/// <summary>
		/// Makes the brushes again in the selected palette's colours; the old ones are disposed.
		/// </summary>
		public void CreateBrushes()
		{
			for(int i = 0; i < _Brushes.Length; i++)
			{
				SolidBrush old = _Brushes[i];
				_Brushes[i] = new SolidBrush(Palette.GetColor(_Indices[i]));
				if(old != null)
					old.Dispose();
			}
		}
		/// <summary>
		/// The brush of set position i.
		/// </summary>
		public SolidBrush this[int i]
		{
			get{return _Brushes[i];}
		}
		#region IDisposable Members
		public void Dispose()
		{
			foreach(SolidBrush b in _Brushes)
				if(b != null)
					b.Dispose();
		}
		#endregion

		private readonly int[] _Indices;
		private readonly SolidBrush[] _Brushes;
	}
}
