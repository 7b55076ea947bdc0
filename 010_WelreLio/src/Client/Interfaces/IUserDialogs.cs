using System;

namespace WelreLio.Client.Sync
{
}
