// Stand-in for the Gamenet network's user manager: holds the local user.
namespace GamenetAPI
{
	public class GamenetUserManager
	{
		public User localUser = new User();
	}
}
