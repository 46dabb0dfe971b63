/// <summary>
/// Base for the data passed to Window2.Open; subclasses add fields for their window, and
/// OpenWindow(name) passes null.
/// </summary>
public class Window2Params
{
}
