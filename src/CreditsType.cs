// Page the credits scene opens, stored under "Jalvabex_Credits" (Credits reads 1, 2, 3).
public enum CreditsType
{
	CREDITS = 1,
	PRIVACYPOLICY = 2,
	TERMSOFSERVICE = 3
}
