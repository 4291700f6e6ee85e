namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Entities
{
	/// <summary>
	/// Shared ILocalizedText that always localizes to an empty string. Instance and New both return
	/// the same single object, which the static constructor creates.
	/// </summary>
	public class EmptyText : ILocalizedText
	{
		#region Variables

		private static readonly EmptyText instance;
		
		#endregion
		
		#region Constructors

		static EmptyText()
		{
			instance = new EmptyText();
		}

		#endregion
		
		#region Properties

		public static EmptyText Instance => instance;
		
		#endregion
		
		#region Interface

		public static ILocalizedText New()
		{
			return instance;
		}
		
		#endregion

		#region ILocalizedText
		
		public string Localize()
		{
			return string.Empty;
		}

		#endregion
	}
}
