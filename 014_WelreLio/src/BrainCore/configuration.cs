using Microsoft.Extensions.Configuration;

namespace WelreLio.BrainCore
{
}
