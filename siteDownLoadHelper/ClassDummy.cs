/*
 * Declares an empty public class with no members or behavior.
 */
namespace siteDownLoadHelper
{
    public class ClassDummy
    {
    }
}
