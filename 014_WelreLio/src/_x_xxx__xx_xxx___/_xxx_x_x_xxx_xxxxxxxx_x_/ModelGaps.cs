// Gap: the kind of a tag (TagDescriptor keeps it; 010's tag requests send it as an int), declared nowhere.
namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public enum __x_x__x_x_xx___x_x
    {
    }
}

// Gap: the brain visibility and the brain accessor that SharingInfoResult (ServiceResults) reports, named in
// this namespace (the accessor nested in its brain type, as 010's sharing requests name it); declared nowhere. Only the
// visibility SharingInfoResult compares with.
namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public enum __xxx__x_x__xx_x_xxxx_xx
    {
        Public,
    }

    public class __x_xx__xxxxx____x_xx__
    {
        public class ____x_x__x__xx__x__xxx_x
        {
        }
    }
}
