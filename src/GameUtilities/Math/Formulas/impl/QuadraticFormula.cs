/*
 * Evaluates A·x² + B·x + C with public coefficients; for example, A = 1, B = 2 and C = 3 give
 * Solve(2) = 4 + 4 + 3 = 11.
 */
using GameUtilities.Math.api;

namespace GameUtilities.Math.Formulas.impl
{
	public class QuadraticFormula : IFormula
	{
		public double A;
		public double B;
		public double C;

		public QuadraticFormula(double a, double b, double c)
		{
			A = a;
			B = b;
			C = c;
		}

		public double Solve(double x)
		{
			return A * x * x + B * x + C;
		}
	}
}
