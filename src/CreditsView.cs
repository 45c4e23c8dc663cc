// Views of the credits scene.
public enum CreditsView
{
	NONE = -1,
	PRIVACYPOLICY = 51,
	TERMSOFSERVICE = 52
}
