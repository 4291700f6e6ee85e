/*
 * Uses a formula as a modifier for several numeric types. Each typed Modify widens the input to
 * double, solves, and casts back.
 */
using GameUtilities.Math.api;
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	public class FormularbasedModifier
		: IModifier<double>, IModifier<float>, IModifier<int>, IModifier<long>, IFormula
	{
		private readonly IFormula formula;


		public FormularbasedModifier(IFormula formula)
		{
			this.formula = formula;
		}

		public double Modify(double value)
		{
			return Solve(value);
		}

		public double Solve(double x)
		{
			return formula.Solve(x);
		}

		public float Modify(float value)
		{
			return (float) Solve(value);
		}

		public int Modify(int value)
		{
			// The cast truncates toward zero, so a result of 2.9 becomes 2 and -2.9 becomes -2.
			return (int) Solve(value);
		}

		public long Modify(long value)
		{
			return (long) Solve(value);
		}
	}
}
