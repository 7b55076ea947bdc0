// Gap: the object type and screen position an object search definition keeps (WelreLio_Object_Search_Definition:
// Object_Type in WelreLio.Types, valid when its type is set; Position), declared nowhere; only what the definition reads.
namespace WelreLio.Types
{
    public struct WelreLio_Object_Type
    {
        public bool Is_Set { get; set; }
    }
}

namespace WelreLio.Engine.Search
{
    public struct WelreLio_Screen_Position
    {
    }
}
