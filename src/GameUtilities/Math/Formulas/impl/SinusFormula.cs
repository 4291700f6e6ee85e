/*
 * A formula that returns the sine of x, with x in radians.
 */
using GameUtilities.Math.api;

namespace GameUtilities.Math.Formulas.impl
{
	public class SinusFormula : IFormula
	{
		public double Solve(double x)
		{
			return System.Math.Sin(x);
		}
	}
}
