/*
 * Declares an empty model type that holds no state or behaviour.
 */
namespace XamlCalcApp
{
    public class MainModel
    {
    }
}
