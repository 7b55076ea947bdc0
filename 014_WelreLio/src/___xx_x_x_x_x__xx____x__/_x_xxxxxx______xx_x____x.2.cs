/*
 * Saves, deletes and lists field definitions. SaveFieldDefinition and DeleteFieldDefinition share
 * one shape. Each checks a flag on the model and, when it is false, returns the result of
 * __x_x__x_x____x_x_xxxxx without touching data. Otherwise it runs repository and tracker calls in
 * a fixed order, records the action through ____xxxxx_xxxx_xxxx_, and returns a result holding
 * null. Any exception is logged with a numeric code and ends in a result with a null error list.
 * GetFieldTree accepts only the Type and Tag kinds; it loads fields and hierarchy links over one
 * connection and builds a tree from them breadth-first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx;
using WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace WelreLio.___xx_x_x_x_x__xx____x__
{
	public partial class _x_xxxxxx______xx_x____x
	{
		/// <summary>
		/// Inserts the field when no stored record has its Id, otherwise updates that record. Both
		/// branches record the change and log the action the same way afterwards.
		/// </summary>
		public ___xx_xx___x_x__xx____x SaveFieldDefinition(_x_xxx_xxxxxx__x_x_xxx model, _x__x_x__x_xxxx_xx___ field)
		{
			if (!model.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x)
			{
				return ___xxx__xxx_x__xxx_x_xxx<___xx_xx___x_x__xx____x>.__x_x__x_x____x_x_xxxxx();
			}
			try
			{
				// The stored copy is read before any write, so in the update branch it still holds
				// the old state and the old name.
				_x__x_x__x_xxxx_xx___ existingField = model.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<_x__x_x__x_xxxx_xx___>(field.Id);
				_xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__ action;
				if (existingField == null)
				{
					model.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("ÈÊÏÝ\u0097\u0083µ«´¨\u0086¬\u0098\u009DlcJpzJDXLV)#", "ìÁúóVì?^ç"), Array.Empty<string>());
					// The Delete-tagged entry goes to the first tracker method and the
					// Insert-tagged entry to the second; DeleteFieldDefinition uses the same pair
					// of methods with the tags mirrored.
					model.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<_x__x_x__x_xxxx_xx___>(field, _x___x__xxxxx_xx_____x_.Delete);
					model.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<_x__x_x__x_xxxx_xx___>(field, _x___x__xxxxx_xx_____x_.Insert);
					model.__xx_xxx_____x_x____x_._x_x_x___x_xx__xxx__xx_x<_x__x_x__x_xxxx_xx___>(field);
					action = _xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.CreatedFieldDefinition;
				}
				else
				{
					model.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("", "ö\u001BsÅÎa\u008F»\u0087²"), Array.Empty<string>());
					// The first tracker method gets the record as it was before the change, and
					// the second, called after the update, gets the incoming field.
					model.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<_x__x_x__x_xxxx_xx___>(existingField, _x___x__xxxxx_xx_____x_.Update);
					model.__xx_xxx_____x_x____x_._xx_x____xxxxxxx__x__xx<_x__x_x__x_xxxx_xx___>(field, true, true, false);
					model.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<_x__x_x__x_xxxx_xx___>(field, _x___x__xxxxx_xx_____x_.Update);
					action = _xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.ChangedFieldDefinition;
				}
				// The old name is null for a new field because existingField is null there; the
				// new name always comes from the incoming field.
				____xxxxx_xxxx_xxxx_(model, field.Id, _x_x_xx_xx__x_x_x____x__.__x__xx__x_xxxxxx_xxxx, action, existingField?.Name, field.Name);
				return ___xx_xx___x_x__xx____x.____x__xxxxx____x__x_xx_(null);
			}
			catch (Exception ex)
			{
				// The exception is only logged here, with code 1807; control then falls through to
				// the final return.
				____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.Message, Array.Empty<object>()), 1807);
			}
			// The cast decides which overload a bare null binds to, since DeleteFieldDefinition
			// passes a string[] to the same method name.
			return ___xxx__xxx_x__xxx_x_xxx<___xx_xx___x_x__xx____x>.__xxx___xx_x_xx_xxx_x((List<string>)null);
		}

		/// <summary>
		/// Removes the field and stores a record built from it by _xx_x__x_x__x_xxxxx__. An unknown
		/// id returns an error message that ends with that id and changes nothing.
		/// </summary>
		public ___xx_xx___x_x__xx____x DeleteFieldDefinition(_x_xxx_xxxxxx__x_x_xxx model, Guid fieldId)
		{
			if (!model.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x)
			{
				return ___xxx__xxx_x__xxx_x_xxx<___xx_xx___x_x__xx____x>.__x_x__x_x____x_x_xxxxx();
			}
			try
			{
				// This call runs before the lookup, so it also happens when the id turns out to be
				// unknown.
				model.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("", "7Ó\u0006R?\u0092"), Array.Empty<string>());
				_x__x_x__x_xxxx_xx___ field = model.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<_x__x_x__x_xxxx_xx___>(fieldId);
				if (field == null)
				{
					string[] errors = new string[]
					{
						___xxx__x___x__xx_x_x("{-.>=@#\u000B\u0013\u0015íãåñðÈ\u008DÚÔ¶é¶¸«\u008B\u0088ÓÀ\"", "=§A\u0017") + fieldId.ToString()
					};
					return ___xxx__xxx_x__xxx_x_xxx<___xx_xx___x_x__xx____x>.__xxx___xx_x_xx_xxx_x(errors);
				}
				// The original entity is removed and the derived deletedField is added in its
				// place, so the data is kept as a separate record type.
				model.__xx_xxx_____x_x____x_._xxxxx__xxxx___x__x__xxx<_x__x_x__x_xxxx_xx___>(field);
				_xxx_xxxxx_xx___x_xxxx_ deletedField = _xxx_xxxxx_xx___x_xxxx_._xx_x__x_x__x_xxxxx__(field);
				model.__xx_xxx_____x_x____x_._x_x_x___x_xx__xxx__xx_x<_xxx_xxxxx_xx___x_xxxx_>(deletedField);
				// There are four tracker entries in two mirrored pairs: deletedField is tagged
				// Delete then Insert, and field is tagged Insert then Delete.
				model.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<_xxx_xxxxx_xx___x_xxxx_>(deletedField, _x___x__xxxxx_xx_____x_.Delete);
				model.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<_x__x_x__x_xxxx_xx___>(field, _x___x__xxxxx_xx_____x_.Insert);
				model.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<_xxx_xxxxx_xx___x_xxxx_>(deletedField, _x___x__xxxxx_xx_____x_.Insert);
				model.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<_x__x_x__x_xxxx_xx___>(field, _x___x__xxxxx_xx_____x_.Delete);
				// The old name is recorded and the new name is null, the reverse of a create.
				____xxxxx_xxxx_xxxx_(model, field.Id, _x_x_xx_xx__x_x_x____x__.__x__xx__x_xxxxxx_xxxx, _xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.DeletedFieldDefinition, field.Name, null);
				return ___xx_xx___x_x__xx____x.____x__xxxxx____x__x_xx_(null);
			}
			catch (Exception ex)
			{
				____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.Message, Array.Empty<object>()), 1846);
			}
			return ___xxx__xxx_x__xxx_x_xxx<___xx_xx___x_x__xx____x>.__xxx___xx_x_xx_xxx_x((List<string>)null);
		}

		/// <summary>
		/// Kinds other than Type and Tag skip the switch and reach the exception at the end, whose
		/// message includes the kind.
		/// </summary>
		public _xx_x_xxxx__xx_____x___<_xxxx__xxxx____xxxx_x__<____xx__xx_x___x_xxxx_x_, Guid>> GetFieldTree(_x___x__xxxx___xx__x___x context, __xx___xxx___xxx____ fieldKind)
		{
			if (!context._xxxxxx_xx______xx_x_xx_)
			{
				return ___xxx__xxx_x__xxx_x_xxx<_xx_x_xxxx__xx_____x___<_xxxx__xxxx____xxxx_x__<____xx__xx_x___x_xxxx_x_, Guid>>>.__x_x__x_x____x_x_xxxxx();
			}
			switch (fieldKind)
			{
				case __xx___xxx___xxx____.Type:
				case __xx___xxx___xxx____.Tag:
					// The using block disposes the connection on the normal return and also if an
					// exception escapes the tree building.
					using (_x_xx_x_xx_xx_xx__xx_x connection = _xx__xx_____x__x____xx__.__x_xx_xxx_xxx_xx__xx_xx(context))
					{
						n linkScope = new n();
						List<____xx__xx_x___x_xxxx_x_> fields = connection._xxxx_x______xx__x__xx_x(fieldKind);
						__xxxxxx_xx_x__xx__ linkType = (fieldKind == __xx___xxx___xxx____.Type) ? __xxxxxx_xx_x__xx__.TypeHierarchy : __xxxxxx_xx_x__xx__.TagHierarchy;
						linkScope._xx_xx___x_xx__x____xx = connection._x___xxx__xx____x__x__(linkType);
						// Only Type fields get this attribute. A field with no stored value keeps
						// its attribute dictionary untouched.
						if (fieldKind == __xx___xxx___xxx____.Type)
						{
							foreach (____xx__xx_x___x_xxxx_x_ field in fields)
							{
								Guid attributeId = _xxx__x_x________x__x_x.__x____x_xxxxxx___xxx_(context._xx_xx___xxx_____x_x_x_, _xxx__x_x________x__x_x.__xx___x_x_x_x_xx___x_x_._x__x__x_x_x__x_x_xx_xx);
								_xxxxxx__xxx__xx_xxx__x value = connection.___xxx__xxxx_x_xx_x_xxx(field.Id, attributeId);
								if (value != null)
								{
									field.__x_xx_xx___xxx_xx_____[attributeId] = value;
								}
							}
						}
						// Roots are filtered by a predicate on linkScope, which also holds the
						// links loaded just above, and are then ordered.
						List<____xx__xx_x___x_xxxx_x_> rootFields = fields.Where(linkScope.pr).OrderBy(g.io.mf).ToList();
						Queue<_xxxx__xxxx____xxxx_x__<____xx__xx_x___x_xxxx_x_, Guid>> queue = new Queue<_xxxx__xxxx____xxxx_x__<____xx__xx_x___x_xxxx_x_, Guid>>();
						// root is a node with no field of its own, and count leaves it out. Two
						// roots with three children each give a count of 8.
						_xxxx__xxxx____xxxx_x__<____xx__xx_x___x_xxxx_x_, Guid> root = new _xxxx__xxxx____xxxx_x__<____xx__xx_x___x_xxxx_x_, Guid>();
						int count = 0;
						foreach (____xx__xx_x___x_xxxx_x_ rootField in rootFields)
						{
							_xxxx__xxxx____xxxx_x__<____xx__xx_x___x_xxxx_x_, Guid> node = new _xxxx__xxxx____xxxx_x__<____xx__xx_x___x_xxxx_x_, Guid>(rootField);
							queue.Enqueue(node);
							root._____xx_x_x__x_________.Add(node);
							count++;
						}
						// The queue makes the traversal level by level. A new q per dequeued node
						// lets the predicate pu match links for that node only.
						while (queue.Count > 0)
						{
							q nodeScope = new q();
							nodeScope.____xx_xx__x__xx___x___x = queue.Dequeue();
							List<____xx__xx_x___x_xxxx_x_> children = new List<____xx__xx_x___x_xxxx_x_>();
							foreach (_x___________x_x__x__xxx link in linkScope._xx_xx___x_xx__x____xx.Where(nodeScope.pu))
							{
								r childScope = new r();
								childScope.link = link;
								// A new r per link gives the predicate pv that link.
								// SingleOrDefault throws if more than one field matches, and
								// returns null when none does.
								____xx__xx_x___x_xxxx_x_ child = fields.SingleOrDefault(childScope.pv);
								if (child == null)
								{
									// A link whose target field is missing is logged with code
									// 1900 and skipped, so the rest of the tree still builds.
									____xxxx___x__xx_x_xxxxx._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("ðÃ×\u0099¬®\u00A0¾ü", "") + childScope.link.Id + ___xxx__x___x__xx_x_x("â\u00A0£÷«\u0096\u0085\u009D\u009D\"EyyuhIRT(&(x", "") + linkType + ___xxx__x___x__xx_x_x("", "Iþïn\u0086¥\u0002") + fieldKind, Array.Empty<object>()), 1900);
								}
								else
								{
									children.Add(child);
								}
							}
							children = children.OrderBy(g.io.mg).ToList();
							foreach (____xx__xx_x___x_xxxx_x_ childField in children)
							{
								_xxxx__xxxx____xxxx_x__<____xx__xx_x___x_xxxx_x_, Guid> childNode = new _xxxx__xxxx____xxxx_x__<____xx__xx_x___x_xxxx_x_, Guid>(childField);
								// Each child keeps a reference to its parent and joins the
								// parent's child list. It is then queued so its own children get
								// expanded.
								childNode.___x__xxx__xx__x_xxx_xx = nodeScope.____xx_xx__x__xx___x___x;
								nodeScope.____xx_xx__x__xx___x___x._____xx_x_x__x_________.Add(childNode);
								count++;
								queue.Enqueue(childNode);
							}
						}
						// count can differ from fields.Count. Fields that no root reaches are left
						// out, and a field linked under several parents gets one node per link.
						____xxxx___x__xx_x_xxxxx.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("Oep|vHJ\u0014o*&%06\u00118\u0001\u001Fä¨", "1vçsW") + fieldKind + ___xxx__x___x__xx_x_x("\u0012_/2 1|", "úU;¦!ö°\"ÆÜ") + fields.Count + ___xxx__x___x__xx_x_x("7jMCF])<<z}", "e§9Ðà\\r]6\u0008\u0092·Í5") + rootFields.Count + ___xxx__x___x__xx_x_x("R\rï÷®ùùÕÏÝ\u0096\u009F", "") + count + ___xxx__x___x__xx_x_x("", "LÍ\u0096ïÇD³Iì¢æ "), Array.Empty<object>()), 1917);
						return _xx_x_xxxx__xx_____x___<_xxxx__xxxx____xxxx_x__<____xx__xx_x___x_xxxx_x_, Guid>>.______belretec_(root);
					}
			}
			throw new Exception(___xxx__x___x__xx_x_x("óÆÚÉ¤¢¥\u0093¶\u0088\u0089Ô\u0096vye8}C\rU\u001B\u00160 2~\n\u001ES.àï¯¾óËß\u0092", "\u0095»I\rI\u00854Zª¬") + fieldKind + ___xxx__x___x__xx_x_x("{", "\u0018Óñtw?|L6"));
		}
	}
}
