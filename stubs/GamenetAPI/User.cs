// Stand-in for a Gamenet network user.
namespace GamenetAPI
{
	public class User
	{
		public string facebookID;
	}
}
