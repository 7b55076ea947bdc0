using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace WelreLio.__xxx_x__xxx_x____x_x___
{
    public abstract partial class _xx_x___xx_xx____xx_xxx_
    {
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_ _____xxxxxxxxx_x_x___x(Guid _x_xx_x___x____x_x_xxx, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x __xx_____x_x_xxx_xx_xx, string _x_xx__x_x__x___x__x___, string _____xx_xx__x_______xx__)
        {
            var response = _x__xx______x____xx__x__._____xxx_xxx_xx_____xx_x(_xx__x___x__x__xx____x_, __xx_____x_x_xxx_xx_xx, _x_xx_x___x____x_x_xxx, _x_xx__x_x__x___x__x___, _____xx_xx__x_______xx__, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.____x_x_xxxxx_xx__xx_xxx.Remote, false, false, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._x_x__xx______xx_xx_xx_x.None);
            if (response.___xxx_xxxxx___x_xxx_xxx() && response.Data._xx_xxx_x_____xxxxx___ != null)
            {
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_.__xx_x_x_x___xx__x_____x(response.Data._xx_xxx_x_____xxxxx___);
            }
            if (response.Data != null && response.Data._x___xxx____x__x___x_x__)
            {
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_>._x__x______xxxxx_xx__x__(new string[] { __x_x_xxxx__x_xx_xxxx_xx("{5<.55\t\u000E\u001C\r\u00A0æâçùÂÎÈ\u0098Ú¾¤§¯\u0091", "jç\u007Fh`i|#\u0085ì") });
            }
            return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_>._x__x______xxxxx_xx__x__(new string[] { __x_x_xxxx__x_xx_xxxx_xx("@l}wGM\u0010CQe/!?\0\u001C\nV\u001C¤å÷î\u0080ÆÚÁÝ\u00A0¢¼½±\u0092", "") });
        }
        public System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x> _xxxx_xxx___xxxx_xxx__x()
        {
            var ids = _x___x__x_xx__xxxx_x_xxx._xxxx__xxxx_x_xxxxx_x();

            var response = this._xxx___x_xx_xx____x_xx_x(ids, _x_x___xx__xx_xxx___xxx);
            if (response.___xxx_xxxxx___x_xxx_xxx())
            {
                var ordered = response.Thoughts.OrderBy(thought => ids.IndexOf(thought.Id)).ToList();
                this.__x____xx_xxx__x_x___(ordered);
                return ordered;
            }
            return new List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>();
        }
        public System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x> _xxxx___x_____x_x__xx_x()
        {
            var response = this._xxx___x_xx_xx____x_xx_x(__xxx______x_x_x__x_xxx._xxx____x_xx_________xx_, _x_x___xx__xx_xxx___xxx);
            if (response.___xxx_xxxxx___x_xxx_xxx())
            {
                var ordered = response.Thoughts.OrderBy(thought => __xxx______x_x_x__x_xxx._xxx____x_xx_________xx_.IndexOf(thought.Id)).ToList();
                this.__x____xx_xxx__x_x___(ordered);
                return ordered;
            }
            return new List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>();
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x____xx_xxx_____xxx__x _xxx___x_xx_xx____x_xx_x(IEnumerable<Guid> _xxxxxx_xxxxx__xx_xx___x, bool __xx_xxxxx_____xxxxxx_)
        {
            var missingIds = new HashSet<Guid>(_xxxxxx_xxxxx__xx_xx___x);
            var thoughts = new List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>();
            thoughts.AddRange(__xxx______x_x_x__x_xxx._xx__xxx_xxxx_x___xx__xx(missingIds, __xx_xxxxx_____xxxxxx_));
            foreach (var thought in thoughts)
            {
                missingIds.Remove(thought.Id);
            }
            if (missingIds.Count == 0)
            {
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x____xx_xxx_____xxx__x._xx_xx____x__x__x____x(thoughts);
            }
            var webResult = _x__xx______x____xx__x__._x__xxx__x_x_x___x_xx_xx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, missingIds, __xx_xxxxx_____xxxxxx_);
            if (!webResult.___xxx_xxxxx___x_xxx_xxx())
            {
                return webResult;
            }
            this._xx_xx_x_xxx___xx();
            this.__xxxxxx__xxx___x_x_xx();
            __xxx______x_x_x__x_xxx.__x_xxx__xxxxxxxxxx_x__(webResult.Thoughts);
            thoughts.AddRange(webResult.Thoughts);
            var ordered = new List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>();
            foreach (var thtId in _xxxxxx_xxxxx__xx_xx___x)
            {
                var match = thoughts.SingleOrDefault(thought => thought.Id == thtId);
                if (match != null)
                {
                    ordered.Add(match);
                }
            }
            return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x____xx_xxx_____xxx__x._xx_xx____x__x__x____x(ordered);
        }
        public WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_[] ____x_x___x_x_______xxx()
        {
            return this.___xx_x___x_____x_x_x___(_xx__x___x__x__xx____x_, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.AssertUserIsLoggedInSync, false).Item.Where(item => item.Type == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Brain).ToArray();
        }
        public WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_[] _xx_x__x_xxxxxx____xx__()
        {
            return this.___xx_x___x_____x_x_x___(_xx__x___x__x__xx____x_, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.AssertUserIsLoggedInSync, false).Item.Where(item => item.Type == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Instance).ToArray();
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___xxx_____xxxxxxx __x_xxxxx_xx__x__x__(Guid _xxx___xx_x__xxxxxxxxx_)
        {
            return _x__xx______x____xx__x__._x_x__x_xx_______xx_xxx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, _xxx___xx_x__xxxxxxxxx_);
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.___x_xxx___x___xx_x_x___ _xxxx_xx___xx____x_xx_()
        {
            return _x__xx______x____xx__x__._x__x_____x__x__x_x_____(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_);
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.___x_xxx___x___xx_x_x___ _____x_xxxxxxx__________(Guid _x_x____xxx_x___xx_x_xxx)
        {
            return _x__xx______x____xx__x__.__x_xxx_xxx_xx____x__xxx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, _x_x____xxx_x___xx_x_xxx);
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___xxx_____xxxxxxx _xxxxx_x_x_xxx_xxxx____(Guid __x_x__x_x_x__x_____xxx, Guid __x_x_xx__xx__x__x___xx)
        {
            return _x__xx______x____xx__x__._xx__x_x_xx__xxxx_xxxxxx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, new List<Guid>
	            {
		            __x_x__x_x_x__x_____xxx
	            }, __x_x_xx__xx__x__x___xx);
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___xxx_____xxxxxxx __x_xxxxxx_xx_xxx_xx___(System.Collections.Generic.List<Guid> ___x_xx_x____x___xxx_xx, Guid _xx_xxx______x_x_x____x_)
        {
            return _x__xx______x____xx__x__._xx__x_x_xx__xxxx_xxxxxx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, ___x_xx_x____x___xxx_xx, _xx_xxx______x_x_x____x_);
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___xxx_____xxxxxxx _xxxxx_x_x_xxx_xxxx____(Guid __x_x__x_x_x__x_____xxx, string __x_x____x_xx__xxxx_xx__, bool _x__x__xx__xxx_x_x_x_x)
        {
            var ids = new List<Guid>();
            if (__x_x__x_x_x__x_____xxx != Guid.Empty)
            {
                ids.Add(__x_x__x_x_x__x_____xxx);
            }
            return _x__xx______x____xx__x__._xx__x_x_xx__xxxx_xxxxxx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, ids, __x_x____x_xx__xxxx_xx__, _x__x__xx__xxx_x_x_x_x);
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___xxx_____xxxxxxx __x_xxxxxx_xx_xxx_xx___(System.Collections.Generic.List<Guid> ___x_xx_x____x___xxx_xx, string _x___x____xx_x_xxx_x_xxx, bool ___xx_x_x___x__xxx_x___)
        {
            return _x__xx______x____xx__x__._xx__x_x_xx__xxxx_xxxxxx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, ___x_xx_x____x___xxx_xx, _x___x____xx_x_xxx_x_xxx, ___xx_x_x___x__xxx_x___);
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.___x_xxx___x___xx_x_x___ __x__xx__xx_x__x__x____x(Guid __x_x___x__xxx_x__xx____, Guid _xxxxxx___xx_x__x_x_x_x_)
        {
            return _x__xx______x____xx__x__.__x__x_xxxx__x__xxxx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, new List<Guid>
	            {
		            __x_x___x__xxx_x__xx____
	            }, _xxxxxx___xx_x__x_x_x_x_);
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.___x_xxx___x___xx_x_x___ _x__xxxxxxx_x__x_x_x_xx_(System.Collections.Generic.List<Guid> _xx_xxx_xxx_xx____xx_x_, Guid _x_x_xx___x__xx_x_x_xxxx)
        {
            return _x__xx______x____xx__x__.__x__x_xxxx__x__xxxx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, _xx_xxx_xxx_xx____xx_x_, _x_x_xx___x__xx_x_x_xxxx);
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___xxx_____xxxxxxx _xx_xx_x__x__x_x_xxxx__(System.Collections.Generic.List<Guid> _xxxxx__x__x__x_x_xxxxx_, Guid ____xx_x___xxxx_x___x_x)
        {
            return _x__xx______x____xx__x__._xxx___xxx___xx_x_x_x__(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, _xxxxx__x__x__x_x_xxxxx_, ____xx_x___xxxx_x___x_x);
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___xxx_____xxxxxxx _x___x_xxx__x__x_x__xx(Guid __xxxx_x_xxx__xxxxx_xx__, Guid _xxx_xx___x_x_x_xx__x)
        {
            return _x__xx______x____xx__x__._xxx___xxx___xx_x_x_x__(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, new List<Guid>
	            {
		            __xxxx_x_xxx__xxxxx_xx__
	            }, _xxx_xx___x_x_x_xx__x);
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___xxx_____xxxxxxx _x___x_xxx__x__x_x__xx(Guid __xxxx_x_xxx__xxxxx_xx__, string ___x_x_x__xx___x__x__xxx, bool ___xxx__xx___xx__xxxxx)
        {
            return _x__xx______x____xx__x__._xxx___xxx___xx_x_x_x__(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, __xxxx_x_xxx__xxxxx_xx__ == Guid.Empty ? new List<Guid>() : new List<Guid>
	            {
		            __xxxx_x_xxx__xxxxx_xx__
	            }, ___x_x_x__xx___x__x__xxx, ___xxx__xx___xx__xxxxx);
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___xxx_____xxxxxxx _xx_xx_x__x__x_x_xxxx__(System.Collections.Generic.List<Guid> _xxxxx__x__x__x_x_xxxxx_, string __x_x____xx__x_xx____xxx, bool ___x_x_x____xxx_xx____x)
        {
            return _x__xx______x____xx__x__._xxx___xxx___xx_x_x_x__(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, _xxxxx__x__x__x_x_xxxxx_, __x_x____xx__x_xx____xxx, ___x_x_x____xxx_xx____x);
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.___x_xxx___x___xx_x_x___ _x__xxxx_xxx__x_x_x_x_x(Guid _x_xxxxxxxxxxx__xx_x__x_)
        {
            return _x__xx______x____xx__x__._x_xxxxxxx_____xx___x(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, new List<Guid>
	            {
		            _x_xxxxxxxxxxx__xx_x__x_
	            });
        }
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.___x_xxx___x___xx_x_x___ _x___xx__x_____xx__xxx__(System.Collections.Generic.List<Guid> __x_____x______xx____xxx)
        {
            return _x__xx______x____xx__x__._x_xxxxxxx_____xx___x(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, __x_____x______xx____xxx);
        }

        public WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._xx_xx____xxxxxxx__x__x _x__xx__xxxxx______x__x_()
        {
            this._xx_xx_x_xxx___xx();
            return __xxx______x_x_x__x_xxx._xx__xx__x_x_x_x____;
        }

        private void _xx_xx_x_xxx___xx()
        {
            lock (this.__x_xxxxxx___xxxxxxxxx_x)
            {
                if (!__xxx______x_x_x__x_xxx._xx__xx__x_x_x_x____.__x_x_xxx_x_xxx__xxxxx__)
                {
                    var stopwatch = Stopwatch.StartNew();

                    var physData = _x__xx______x____xx__x__._x__x_x_xx__xx_x_____xx_(_xx__x___x__x__xx____x_);

                    _xxxx___x___x___xx_.____xx___x_x__xxxx__xx_x(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(__x_x_xxxx__x_xx_xxxx_xx("¸òÅð¹©", "gÙ\u0082|") +
                        $"{__xxx______x_x_x__x_xxx._x_____xxx____x_xx_xx.___x__x_xxx__xx_x__xxxx_}" +
                        __x_x_xxxx__x_xx_xxxx_xx("ä¢¼ù", "") +
                        $"{stopwatch.ElapsedMilliseconds}"), 1768);
                    if (physData.___xxx_xxxxx___x_xxx_xxx())
                    {
                        __xxx______x_x_x__x_xxx._x_x_xx_x_xx__xx_x_xxxx_(physData.Item);
                    }
                }
            }
        }
        public WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_.__x_xx_xxxx__x_xx_x_ _____x_x__x___xxx____x__()
        {
            this.__x__x_x_x___x_x__x_xx_();
            return __xxx______x_x_x__x_xxx._x__x_xxxx_x____xx_xxx_;
        }
    }
}
