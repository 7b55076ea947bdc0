using System;
using System.Collections.Generic;
using System.Linq;

using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x;
using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxxx____x____x_;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;

namespace WelreLio.__x__x_xx____x______x_x_.IntegrityChecks
{
    public sealed class CheckRunner
    {
        private readonly IDependencyResolver resolver;
        private readonly IBrainDataConnectionManager connectionManager;
        private readonly _x_x___x_x_xx_xx_x_xx__x services;
        private readonly ___xx___xxxx_x_xxxxx_x_x host;

        private readonly Dictionary<Type, Dictionary<object, System.Reflection.MethodInfo>> entityChecks = new Dictionary<Type, Dictionary<object,System.Reflection.MethodInfo>>();
        private readonly List<Tuple<object, System.Reflection.MethodInfo>> contextChecks = new List<Tuple<object,System.Reflection.MethodInfo>>();

        private static readonly ILogger Logger = _x__xx_xx_x_xx___x_x_x_.GetLogger(Unscramble("", "8\u0003a\u00ADÓÃ\""));

        public CheckRunner(IDependencyResolver resolver, IBrainDataConnectionManager connectionManager, _x_x___x_x_xx_xx_x_xx__x services, ___xx___xxxx_x_xxxxx_x_x host)
        {
            this.resolver = resolver;
            this.connectionManager = connectionManager;
            this.services = services;
            this.host = host;

            foreach (System.Type type in System.Reflection.Assembly.GetExecutingAssembly().GetTypes())
            {
                RegisterEntityCheck(type);
                RegisterContextCheck(type);
            }
        }
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
        private void RegisterContextCheck(Type type)
        {
            if (type.IsAbstract)
                return;
            List<System.Reflection.MethodInfo> candidates = type.GetMethods().Where(method => method.IsPublic && method.ReturnType == typeof(void)).ToList();
            if (candidates.Count == 0)
                return;
            List<System.Reflection.MethodInfo> matches = candidates.Where(method => method.GetParameters().Length == 1 && method.GetParameters()[0].ParameterType == typeof(CheckContext)).ToList();
            if (matches.Count == 0)
                return;
            if (matches.Count > 1)
                throw new Exception(Unscramble("", "") + $"{type}");
            System.Reflection.MethodInfo checkMethod = matches.Single();
            object instance = resolver._x_xxxxx_______xx__(type);
            contextChecks.Add(new Tuple<object, System.Reflection.MethodInfo>(instance, checkMethod));
        }
        private void RegisterEntityCheck(Type type)
        {
            if (type.ContainsGenericParameters || type.BaseType?.GenericTypeArguments.Length == 0)
                return;
            List<System.Reflection.MethodInfo> candidates = type.GetMethods().Where(method => method.IsPublic && method.ReturnType == typeof(void)).ToList();
            if (candidates.Count == 0)
                return;
            List<System.Reflection.MethodInfo> matches = candidates.Where(method => method.GetParameters().Length == 2 && method.GetParameters()[0].ParameterType == typeof(CheckContext) && method.GetParameters()[1].ParameterType.IsSubclassOf(typeof(_x__xxx__xxxx__x__xxxxxx))).ToList();
            if (matches.Count == 0)
                return;
            if (matches.Count > 1)
                throw new Exception(Unscramble("4ïõëµèËËß\u0098Ð¨¨ô¯\u0083\u009A\u009B×\u008Etbw~QZ\u0010Z[1$<>A\u000E\0\u0003\u0013à«ý÷\u0080", "") + $"{type}");
            System.Reflection.MethodInfo checkMethod = matches.Single();
            Type entityType = checkMethod.GetParameters()[1].ParameterType;
            if (!entityChecks.ContainsKey(entityType))
                entityChecks.Add(entityType, new Dictionary<object, System.Reflection.MethodInfo>());
            object instance = resolver._x_xxxxx_______xx__(type);
            entityChecks[entityType].Add(instance, checkMethod);
        }

        public Tuple<List<CheckIssue>, List<string>> Run(______x____xx_xx_xx__xxx target)
        {
            using (resolver._x_xxxxx_______xx__<__xxxxxx_x__xx___x_x____>()._x_x_x_xx__x_xx_x__x(null))
            {
                CheckContext context = new CheckContext(target, services, host);
                object[] arguments = { context };

                foreach (Tuple<object, System.Reflection.MethodInfo> registration in contextChecks)
                {
                    using (___x_x_x__x_____xx_xxxx session = connectionManager.__xxx_x___xxx_xx___xx(context.TargetId))
                    {
                        context.RunInSession(session, () =>
                        {
                            registration.Item2.Invoke(registration.Item1, arguments);
                        });
                        session._xx_____xxx____xxx_x_x__();
                    }
                }

                RunEntityChecks<_xxx_x_x_xx___xxx____>(context);
                RunEntityChecks<_xx_x_xx_xxxxxx_x_x_>(context);
                RunEntityChecks<_x_xxx____x_xx_x__xx_x_x>(context);
                RunEntityChecks<_x__xxx____xx_xxx_x_x___>(context);
                RunEntityChecks<_x_x____xx__xxx_xxxxxx_x>(context);
                RunEntityChecks<___xx_xx___x__x_xxx_xx_>(context);
                RunEntityChecks<_xx__x____x__xx_xxxx___x>(context);
                RunEntityChecks<_xxx__xx_xx_____xxx___xx>(context);
                RunEntityChecks<________xxx___xxx_x____x>(context);
                RunEntityChecks<_xx_xx_x__x_x_xx_xx_xxx_>(context);
                RunEntityChecks<__xx______x_x_x_xx__xxxx>(context);

                if (context.Changes._xxxxx_x_x_xxxxxx_xx___())
                    _xxxx_x__xxx_xxx___xxxx.___xx_x____xxx__x__xxx_(new __x__xxxxxxxx_x_xx_x_x_x(context.Changes));

                return new Tuple<List<CheckIssue>, List<string>>(context.Issues, context.Messages.ToList());
            }
        }

        private void RunEntityChecks<T>(CheckContext context) where T : _x__xxx__xxxx__x__xxxxxx, new()
        {
            if (!entityChecks.ContainsKey(typeof(T)))
                return;

            foreach (KeyValuePair<object, System.Reflection.MethodInfo> registration in entityChecks[typeof(T)])
            {
                using (___x_x_x__x_____xx_xxxx session = connectionManager.__xxx_x___xxx_xx___xx(context.TargetId))
                {
                    context.RunInSession(session, () =>
                    {
                        int total = session.___xx__x_xxxx_xx_x_xx__<T>();
                        int processed = 0;
                        foreach (T entity in session.___xxx___x_xxx___x_xx<T>())
                        {
                            object[] arguments = { context, entity };
                            registration.Value.Invoke(registration.Key, arguments);

                            processed++;
                            if (processed % 1000 == 0)
                            {
                                Logger.__xx_xx_x___xxxxxx____x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(registration.Key + Unscramble("e*<(A", "\u009Czó:$") + typeof(T) + Unscramble("±²", "\u0086Í¦\u0090BW") + $"{processed:N0}" + Unscramble("¦âò»", "ð\u000Fn\u0018") + $"{total:N0}" + Unscramble("\u008A\u0099", "ueÁ\u000EÆZòn") + $"{processed * 100.0 / total:N2}" + Unscramble("\u0013\u0014", "£®Ä\u001F\u0089ÃÙu")));
                                session._xx_____xxx____xxx_x_x__();
                            }
                        }

                        Logger.__xx_xx_x___xxxxxx____x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                            registration.Key + Unscramble("¼ÅÅÃ\u0098", "Å\u0008÷Ö¡èáª£") + typeof(T) + Unscramble("!\u0002j_ZN))'?", "Ô.´cÔ¨Â\u0013")));
                    });
                    session._xx_____xxx____xxx_x_x__();
                }
            }

            Logger.__xx_xx_x___xxxxxx____x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Unscramble("UwN\tSXS5 6.\u0004H\t\u0019\u000F¤", "") + typeof(T)));
        }
    }
}
