/// <summary>
/// Empty open parameters for the customise menu.
/// </summary>
public class CustomiseMenuParams : Window2Params
{
}
