/// <summary>
/// Languages on offer; each name picks a file Resources/Languages/&lt;name&gt;.txt.
/// </summary>
public enum Languages {
	English = 0,
	Turkish = 1
}
