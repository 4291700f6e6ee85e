namespace GameUtilities.Math.api
{
	/// <summary>
	/// A function of one variable.
	/// </summary>
	public interface IFormula
	{
		double Solve(double x);
	}
}
