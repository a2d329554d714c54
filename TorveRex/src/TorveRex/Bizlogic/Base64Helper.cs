/*
 * Declares a public class with no members.
 */
namespace TorveRex.Bizlogic
{
    public class Base64Helper
    {
    }
}
