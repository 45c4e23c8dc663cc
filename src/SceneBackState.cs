// Screen to return to from the credits pages, stored under "BE" (values as in LoginState).
public enum SceneBackState
{
	GARSAVIK = 4,
	IPROSIGNUP = 5
}
