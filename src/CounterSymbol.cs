/*
 * Draws a running number at device point (10, 20) that starts at 1 and grows by one on every Draw,
 * so it shows how often its layer has been painted; it ignores hit tests, labels and moves.
 */
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.UICanvas;

namespace Torrimex.Navsuite.SharedUI
{
	public class CounterSymbol : IShape
	{
		private int _Counter = 1;
		public CounterSymbol()
		{
		}
		#region IShape Members
		public bool Contains(IGlobeContext g, GlobePoint p)
		{
			return false;
		}
		public string Label
		{
			get{return "";}
			set{}
		}
		public void Move(GlobePoint pos)
		{
		}
		
		public void Draw(IGlobeContext g)
		{
			g.Graphics.DrawString(_Counter.ToString(), g.Font, System.Drawing.Brushes.DarkSlateGray, 10, 20);
			++_Counter;
		}
		public void OnRemove()
		{
		}
		#endregion
	}
}
