/*
 * Declares per-brain connection handling: getting, inspecting and closing one brain's connection.
 * It also closes idle connections in bulk against a cutoff time, skipping the brains in the
 * excluded list.
 */
using System;
using System.Collections.Generic;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___.CoreStorage
{
    public interface IBrainDataConnectionManager
    {
        ______x___xx_xxx_xxxx GetConnection(__x_x___x_xx__xxx__x_ brain);

        WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x_x__xx_____x_xxx_xx_ GetConnectionState(__x_x___x_xx__xxx__x_ brain);
        void CloseConnection(__x_x___x_xx__xxx__x_ brain);
        bool IsEnabled { get; }
        void CloseIdleConnections(DateTime cutoff, List<__x_x___x_xx__xxx__x_> excludedBrains);
    }
}
