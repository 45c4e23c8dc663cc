// Sign-in providers as stored under PROSKIN; the names are the stored strings.
public enum PROSkin
{
	GARSAVIK,
	GUST
}
