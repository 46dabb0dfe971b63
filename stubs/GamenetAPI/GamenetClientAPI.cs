// Stand-in for the Gamenet network client: never signed in.
namespace GamenetAPI
{
	public class GamenetClientAPI
	{
		public enum LoginChangeState { LOGGED_IN, LOGGED_OUT }
		
		public delegate void UserLoginStateChangeHandler(LoginChangeState change, User user);
		
		public static event UserLoginStateChangeHandler OnUserLoginStateChange;
		
		public static GamenetClientAPI instance = new GamenetClientAPI();
		
		public GamenetUserManager userManager = new GamenetUserManager();
		
		public bool isLoggedIn
		{
			get { return false; }
		}
	}
}
