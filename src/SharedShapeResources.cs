/*
 * Holds one process-wide set of pens and brushes for shapes, looked up by ShapesColorEnum, whose
 * numeric value is the position in each set. The static constructor builds the instance and
 * reports its progress to the SingletonRegistry, and Dispose later marks it disabled. SetPalette
 * rebuilds the GDI objects.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;

using Torrimex.Navsuite.SingletonManagement;
using Torrimex.Navsuite.UICanvas;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.SharedUI
{
	public class SharedShapeResources : IDisposable
	{
		static SharedShapeResources()
		{
			SingletonRegistry.SetInstantiationState(MethodBase.GetCurrentMethod().DeclaringType, InstantiationState.Pending);
			_Instance = new SharedShapeResources();
			SingletonRegistry.SetInstantiationState(MethodBase.GetCurrentMethod().DeclaringType, InstantiationState.Complete);
		}
		
		private SharedShapeResources()
		{
			// Each entry's position is the ShapesColorEnum value GetSharedBrush uses; the numbers
			// go to BrushSet unchanged.
			int[] brushSystemindices = new int[] {
					 118,
					 119,
					 153,
					 154,
					 156, 
					 157,
				};
			_BrushSet = new BrushSet(brushSystemindices);
			_BrushSet.CreateBrushes();
			int[] penSystemindices = new int[] {
					 118,
					 119,
					 153,
					 150,
					 155, 
					 155, 
					 151,
					 152,
					 118,
					 119,
					 120,
				};
			_PenSet = new PenSet(penSystemindices);
			_PenSet.CreatePens();
			// Styles are set by pen position: 0 and 1 are 7 wide without an end anchor, 3 and 5
			// are 3 wide, and 8 to 10 are dashed and 2 wide.
			Pen p;
			p = _PenSet[0];
			p.Width = 7;
			p.EndCap = LineCap.NoAnchor;
			p = _PenSet[1];
			p.Width = 7;
			p.EndCap = LineCap.NoAnchor;
			_PenSet[3].Width = 3;
			_PenSet[5].Width = 3;
			_PenSet[8].DashStyle = DashStyle.Dash;
			_PenSet[8].Width = 2;
			_PenSet[9].DashStyle = DashStyle.Dash;
			_PenSet[9].Width = 2;
			_PenSet[10].DashStyle = DashStyle.Dash;
			_PenSet[10].Width = 2;
		}

		#region Properties
		public static SharedShapeResources Instance
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{return _Instance;}
		}
		public Brush GetSharedBrush(ShapesColorEnum e)
		{
			return _BrushSet[(int)e];
		}
		public Pen GetSharedPen(ShapesColorEnum e)
		{
			return _PenSet[(int)e];
		}
		#endregion
		public void SetPalette()
		{
			// Note: This will deallocate old ones and create new GDI objects
			_PenSet.CreatePens();
			_BrushSet.CreateBrushes();		
		}

		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool appCall)
		{
			// The flag makes repeat calls do nothing; the sets are released only on the Dispose()
			// path, where appCall is true.
			if(!this._Disposed)
			{
				SingletonRegistry.SetInstantiationState(MethodBase.GetCurrentMethod().DeclaringType, InstantiationState.Disabled);
				if(appCall)
				{
					_BrushSet.Dispose();
					_PenSet.Dispose();
					_BrushSet = null;
					_PenSet = null;
				}
				_Disposed = true;
			}
		}
		#endregion
		
		private static SharedShapeResources _Instance;
		private PenSet _PenSet;
		private BrushSet _BrushSet;
		private bool _Disposed;
	}
}
