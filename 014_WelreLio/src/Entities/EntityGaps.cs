// Gap: EntityStore keeps the shared entity collections by these names; no file declares them.
namespace WelreLio.Entities
{
    public class Entity
    {
        public class Schema { }
        public class Record { }
        public class Reference { }
        public class DataObject { }
    }
}
