/*
 * A formula that returns the cosine of x, with x in radians.
 */
using GameUtilities.Math.api;

namespace GameUtilities.Math.Formulas.impl
{
	public class CosinusFormula : IFormula
	{
		public double Solve(double x)
		{
			return System.Math.Cos(x);
		}
	}
}
