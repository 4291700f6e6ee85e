namespace GameUtilities.Communication.Commands.api
{
	/// <summary>
	/// A command without parameters, e.g. bound to a signal through the
	/// <see cref="Registries.api.ISignalBinder"/>.
	/// </summary>
	public interface ICommand
	{
		void Execute();
	}

	/// <summary>
	/// A command taking one parameter.
	/// </summary>
	public interface ICommand<T>
	{
		void Execute(T param);
	}

	/// <summary>
	/// A command taking two parameters.
	/// </summary>
	public interface ICommand<T, U>
	{
		void Execute(T param, U param2);
	}
}
