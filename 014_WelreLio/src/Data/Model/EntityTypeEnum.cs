namespace WelreLio.Data.Model
{    
}
