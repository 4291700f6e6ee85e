/*
 * Adapts any delegate into a formula by passing x to it. The constructor throws ArgumentException
 * on null, so Solve never calls a null delegate.
 */
using System;
using GameUtilities.Math.api;

namespace GameUtilities.Math.Formulas.impl
{
	public class FunctionFormula : IFormula
	{
		public delegate double FormulaDelegate(double x);

		private readonly FormulaDelegate formula;

		public FunctionFormula(FormulaDelegate formula)
		{
			if (formula == null)
			{
				throw new ArgumentException("The formula delegate can not be null!", "formula");
			}

			this.formula = formula;
		}

		public double Solve(double x)
		{
			return formula(x);
		}
	}
}
