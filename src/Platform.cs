/// <summary>
/// The platform the ads and rating are set up for.
/// </summary>
public enum Platform { Editor, Android, iOS }
