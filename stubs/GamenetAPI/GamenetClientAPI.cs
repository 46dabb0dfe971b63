// Stand-in for the Gamenet network client: signed out until a test's own call signs the local user in.
namespace GamenetAPI
{
	public class GamenetClientAPI
	{
		public enum LoginChangeState { LOGGED_IN, LOGGED_OUT }
		
		public delegate void UserLoginStateChangeHandler(LoginChangeState change, User user);
		
		public static event UserLoginStateChangeHandler OnUserLoginStateChange;
		
		public static GamenetClientAPI instance = new GamenetClientAPI();
		
		public GamenetUserManager userManager = new GamenetUserManager();
		
		public bool isLoggedIn { get; private set; }
		
		// Stand-in only: a test signs the local user in, and the listeners hear it as the network would tell them.
		public static void SignIn(string facebookID)
		{
			instance.isLoggedIn = true;
			instance.userManager.localUser = new User() { facebookID = facebookID };
			if (OnUserLoginStateChange != null)
				OnUserLoginStateChange(LoginChangeState.LOGGED_IN, instance.userManager.localUser);
		}
		
		// Stand-in only: a test starts the client anew, signed out and with no listeners.
		public static void Reset()
		{
			instance = new GamenetClientAPI();
			OnUserLoginStateChange = null;
		}
	}
}
