/*
 * Plain id and name pair; ToString prints both as labelled fields.
 */
namespace Assets._SuperSpellSaga.Scripts.Native
{
	public class FacebookFriend
	{
		public string Id { get; set; }
		public string Name { get; set; }

		public override string ToString()
		{
			return string.Format("Id: {0}, Name: {1}", Id, Name);
		}
	}
}
