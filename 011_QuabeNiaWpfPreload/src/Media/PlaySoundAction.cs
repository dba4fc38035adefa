namespace QuabeNia.Microsoft.Xaml.Behaviors.Media;

public class PlaySoundAction
{
}
