/*
 * Creates a new item in the given context and then attaches it to an optional parent and an
 * optional topic. The caller's access is checked first. The item's kind, label and metadata are
 * filled in, and the parent and topic are loaded by id through ___x_x__xx__xxx______x. The item is
 * then recorded through the context's tracking members before _xxx_x___xxxxx_x_xx_x__ links it to
 * the parent and topic. Any failed load or link returns that error at once, but by then the item
 * has already been recorded.
 */
using System;
using System.Collections.Generic;
namespace WelreLio._x_xxx__xx_xxx___ {
	public partial class ___xx_x_x_x_x_xxxxxx__x_ {
		private ServiceResults.__x_x_xx_x_x__x_xxxx_x_x ___x_xxx__xx_xxxx(___x_____x_xxxx__xxxxxxx context, string name, string label, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_ relation, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x kind, Guid? parentId = null, Guid? topicId = null) {
			__x_x___x_xx__xxx__x_ access = context.__x_xx_x__xxxxxx_xxx_xx;
			// Without access, an error result comes back before anything is built or loaded.
			if (!access.__xx____x_xx_xxx__xxx___) {
				return ServiceResults.ServiceResultBase<ServiceResults.__x_x_xx_x_x__x_xxxx_x_x>._xxx_x_xx_xx_x_xx_x___x();
			}
			_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought = _xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_.__xx_xx___x__x_xx_xx__x_(name);
			thought.BrainId = context.___x_x__xxxxx_x_x__xxx_;
			thought.Kind = kind;
			// Type items use their name as the label, but any non-null label argument replaces it
			// for every kind.
			if (kind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Type) {
				thought.Label = name;
			}
			if (label!= null) {
				thought.Label= label;
			}
			// Only the Tag kind maps to the Tag variant, and every other kind maps to Thought. The
			// remaining arguments are fixed values.
			thought._x_xxx_xxxx___xxx_xxx_xx=new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(( kind== _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Tag ? _xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx.Tag : _xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx.Thought) , "", 0, false, false, 0, null);
			_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ parent = null;
			// Guid.Empty counts as no parent, so nothing is loaded and no parent link is made.
			if (parentId!=null && parentId== Guid.Empty) {
				parentId = null;
			}
			_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ topic;
			if (parentId.HasValue) {
				ServiceResults.__x_x_xx_x_x__x_xxxx_x_x parentResult = ___x_x__xx__xxx______x(context, parentId.Value);
				if (!parentResult.Succeeded()) {
					return parentResult;
				}

				parent = parentResult.Thought;
				// The new item inherits the loaded parent's ACType, which happens only when the
				// parent lookup returned an item.
				if(parent!=null){
					thought.ACType = parent.ACType;
				}
			}
			topic = null;
			if (topicId!=null && topicId== Guid.Empty) {
				topicId = null;
			}
			if (topicId.HasValue) {
				ServiceResults.__x_x_xx_x_x__x_xxxx_x_x topicRes = ___x_x__xx__xxx______x(context, topicId.Value);
				if (!topicRes.Succeeded()) {
					return topicRes;
				}

				topic = topicRes.Thought;
			}
			// Type, Tag and all other kinds each make a different message call on the context.
			// Only the Type and Tag branches also make the two extra context calls.
			if (kind!= _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Type) {
				if (kind== _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Tag) {
					context._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("Wæk<ùç€%", "Wæk<ùç\u0080%"), Array.Empty<string>());
					context.____xxxx__x__x____x_x_x.___xxx__xx_x___x__xx___();
					context.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x._xxx______x___x__x____xx();
				}
				else{
					context._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("Dv{I\u0003wI'($2\n\r\u0003\u0006\u001Déü", "h×cmeôIt<ë"), Array.Empty<string>());
				}
			}
			else{
				context._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("Dv{I:Iw'($2¼Êãå×", "¼\u0090ãå\u0088×"), Array.Empty<string>());
				context.____xxxx__x__x____x_x_x.__xx__xxx_xx_x_xxx_xx();
				context.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.__xx_xxx__xx___xx_xxx_x_();
			}
			// These calls run for every kind, after the kind-specific branch.
			context.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.___x__x___xxx___xx_xxx__(__x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x._x_x_x_xx__xx__x__xx_x__(thought.Id));
			// The item is passed with Delete and then with Insert, in that order, before its
			// creation is recorded.
			context.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>(thought,_xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Delete);
			context.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>(thought,_xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Insert);
			context._xxx__xx_x_x_x___x._xx_xxxxx____xx__x__x__<_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>(thought);
			___xxxxx_xxx___x__xxx(context, thought,_xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.Created, null, thought.Name);
			context.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(thought.Id);
			// A Root relation skips the parent link and the parent-id call entirely. If the parent
			// lookup succeeded but returned no item, no link is made, yet the parent id is still
			// passed on below.
			if (parentId.HasValue && relation != _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Root) {
				if (parent!=null) {
					ServiceResults.__x_xx___x__x____x_x___ parentLink = _xxx_x___xxxxx_x_xx_x__(context, parent , new List<_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> { thought }, relation , false);
					if (!parentLink.Succeeded()) {
						return ServiceResults.ServiceResultBase<ServiceResults.__x_x_xx_x_x__x_xxxx_x_x>.CreateError(parentLink.Errors);
					}
				}

				context.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(parentId.Value);
			}
			if (topicId.HasValue) {
				// When the topic equals the parent, no second link is made. For example, if both
				// ids are X and the relation is not Root, X gets only the parent link. With a Root
				// relation and equal ids, the item gets no link at all.
				if (topicId !=parentId) {
					ServiceResults.__x_xx___x__x____x_x___ topicLink = _xxx_x___xxxxx_x_xx_x__(context, topic , new List<_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> { thought }, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.___xxxxx__xxx_xx__x____x , false);
					if (!topicLink.Succeeded()) {
						return ServiceResults.ServiceResultBase<ServiceResults.__x_x_xx_x_x__x_xxxx_x_x>.CreateError(topicLink.Errors);
					}

					context.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(topicId.Value);
				}
			}
			// Success wraps the newly created item.
			return ServiceResults.__x_x_xx_x_x__x_xxxx_x_x._xxxx____x_x______x_(thought);
		}
	}
}
