namespace Ac.WpfControls;

public class IntegerUpDown
{
}
