/*
 * A formula that ignores x and returns Y, which can still be changed after construction.
 */
using GameUtilities.Math.api;

namespace GameUtilities.Math.Formulas.impl
{
	public class ConstantFormula : IFormula
	{
		public double Y;

		public ConstantFormula(double y)
		{
			Y = y;
		}

		public double Solve(double x)
		{
			return Y;
		}
	}
}
