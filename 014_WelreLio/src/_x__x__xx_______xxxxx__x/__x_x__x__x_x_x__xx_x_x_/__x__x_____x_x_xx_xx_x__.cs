/*
 * Moves the stored data of one EF Core context to another brain id, and also runs raw per-row SQL
 * updates, decodes scrambled literals, and defines the context and a tracker for it. The rehoming
 * method goes type by type. It removes each entity returned for that type and adds a copy with
 * BrainId set, ids passed through one shared id map, and sync fields cleared; a few types are only
 * removed. The update method runs one raw statement per update against a generic type's table, all
 * inside one transaction, and returns the total rows affected. The nested DbContext takes its
 * options from a delegate and builds its model from a static method on each entity type. The
 * nested tracker listens to that context's Tracked event and files every entry it sees under its
 * CLR type.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Pluralize.NET;
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;

namespace WelreLio._x__x__xx_______xxxxx__x.__x_x__x__x_x_x__xx_x_x_
{
    public sealed partial class __x__x_____x_x_xx_xx_x__ : IDisposable
    {
        /// <summary>
        /// Rehomes every row of the handled entity types to brainId and never calls SaveChanges, so
        /// all removals and additions stay pending in the context until the caller saves. Each loop
        /// follows the same order: remove, copy, remap ids, clear sync state, add.
        /// </summary>
        public void _xxx_xx__x_xx_x_xxxxx_(Guid brainId)
        {
			// The mode check runs before anything changes, so in Server mode the context is left
			// exactly as it was and only the exception escapes.
			if (this.___xx_x_xxx_xx____x___x.__x_x____xx____x_____x__ == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____xx_x_x__xxxx__x.Server)
			{
				throw new InvalidOperationException(_xxxxxxx___x_xx__xx_xxx("wN\"#?x\u0016\"M\u0017\u001Aìçÿã¾ÇÉ\u0093Ù©©¡±¸\u0080Ë\u0081\u009Cs~jd0WBV\\n", "ä¿ËÄ\u008EÈö\u008FÌ"));
			}
            // One map built from the field and brainId serves every loop. An id remapped for a
            // thought here is looked up again when links, attachments, changes and settings
            // reference it. These references line up only if the map returns the same new id each
            // time it is given the same old id.
            _xx_xxx_xxx___xx____xx_x idMap = new _xx_xxx_xxx___xx____xx_x(this.____x___xxx_x___x___x_x_, brainId);
            foreach (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ thought in this._x__x_xxxx____xx__xxx_xx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_>())
            {
                // Removal comes first, and the copy is read afterwards from the entry's current
                // values. ToObject builds a new instance, so the original object stays with the
                // change tracker as a deletion while the copy goes in as a new row.
                this._x__x_____x_x_x___x_xxx.Remove<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_>(thought);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ thoughtCopy = (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_)((object)this._x__x_____x_x_x___x_xxx.Entry<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_>(thought).CurrentValues.ToObject());
                thoughtCopy.BrainId = brainId;
                // The copy's key goes through idMap. Adding it under the original key beside the
                // deleted original would clash in the change tracker. TypeId uses the same map so
                // the copy points at the remapped target.
                thoughtCopy.Id = idMap._x_xx_xx__xxx_x_xx_x_(thoughtCopy.Id);
                thoughtCopy.TypeId = idMap._x_xx_xx__xxx_x_xx_x_(thoughtCopy.TypeId);
                // Nulling the three sync fields keeps each copy from carrying the original's sync
                // received, sent and update-time state.
                thoughtCopy.SyncReceivedId = null;
                thoughtCopy.SyncSentId = null;
                thoughtCopy.SyncUpdateDateTime = null;
                this._x__x_____x_x_x___x_xxx.Add<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_>(thoughtCopy);
            }
            foreach (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx link in this._x__x_xxxx____xx__xxx_xx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx>())
            {
                this._x__x_____x_x_x___x_xxx.Remove<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx>(link);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx linkCopy = (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx)((object)this._x__x_____x_x_x___x_xxx.Entry<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx>(link).CurrentValues.ToObject());
                linkCopy.BrainId = brainId;
                linkCopy.Id = idMap._x_xx_xx__xxx_x_xx_x_(linkCopy.Id);
                // Both ends of a link go through the map that remapped thought ids in the first
                // loop, so a copied link joins the copied thoughts, not the removed ones.
                linkCopy.ThoughtIdA = idMap._x_xx_xx__xxx_x_xx_x_(linkCopy.ThoughtIdA);
                linkCopy.ThoughtIdB = idMap._x_xx_xx__xxx_x_xx_x_(linkCopy.ThoughtIdB);
                linkCopy.TypeId = idMap._x_xx_xx__xxx_x_xx_x_(linkCopy.TypeId);
                linkCopy.SyncReceivedId = null;
                linkCopy.SyncSentId = null;
                linkCopy.SyncUpdateDateTime = null;
                this._x__x_____x_x_x___x_xxx.Add<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx>(linkCopy);
            }
            foreach (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___ attachment in this._x__x_xxxx____xx__xxx_xx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___>())
            {
                this._x__x_____x_x_x___x_xxx.Remove<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___>(attachment);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___ attachmentCopy = (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___)((object)this._x__x_____x_x_x___x_xxx.Entry<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___>(attachment).CurrentValues.ToObject());
                attachmentCopy.BrainId = brainId;
                attachmentCopy.Id = idMap._x_xx_xx__xxx_x_xx_x_(attachmentCopy.Id);
                // SourceId is remapped like the other references, so the attachment follows
                // whichever copied row its source id pointed at.
                attachmentCopy.SourceId = idMap._x_xx_xx__xxx_x_xx_x_(attachmentCopy.SourceId);
                attachmentCopy.SyncReceivedId = null;
                attachmentCopy.SyncSentId = null;
                attachmentCopy.SyncUpdateDateTime = null;
                // Only attachments of this one Type get a new file name. All other attachments
                // keep Location and Name exactly as copied.
                if (attachmentCopy.Type == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.__x__x__xx_x__xx_x_x)
                {
                    // Example: Location "notes.pdf" with new Id G becomes "G.pdf". The next line
                    // reads the extension from that new Location, still ".pdf", so Name also
                    // becomes "G.pdf". A Location without an extension leaves both as the bare Id
                    // string.
                    attachmentCopy.Location = attachmentCopy.Id.ToString() + Path.GetExtension(attachmentCopy.Location);
                    attachmentCopy.Name = attachmentCopy.Id.ToString() + Path.GetExtension(attachmentCopy.Location);
                }
                this._x__x_____x_x_x___x_xxx.Add<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___>(attachmentCopy);
            }
            foreach (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx record in this._x__x_xxxx____xx__xxx_xx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>())
            {
                this._x__x_____x_x_x___x_xxx.Remove<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>(record);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx recordCopy = (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx)((object)this._x__x_____x_x_x___x_xxx.Entry<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>(record).CurrentValues.ToObject());
                recordCopy.BrainId = brainId;
                recordCopy.Id = idMap._x_xx_xx__xxx_x_xx_x_(recordCopy.Id);
                // Records keep their link to the copied source row through the same map.
                recordCopy.SourceId = idMap._x_xx_xx__xxx_x_xx_x_(recordCopy.SourceId);
                recordCopy.SyncReceivedId = null;
                recordCopy.SyncSentId = null;
                recordCopy.SyncUpdateDateTime = null;
                this._x__x_____x_x_x___x_xxx.Add<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>(recordCopy);
            }
            foreach (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_x_xx__x_x__xxx_xx_ change in this._x__x_xxxx____xx__xxx_xx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_x_xx__x_x__xxx_xx_>())
            {
                this._x__x_____x_x_x___x_xxx.Remove<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_x_xx__x_x__xxx_xx_>(change);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_x_xx__x_x__xxx_xx_ changeCopy = (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_x_xx__x_x__xxx_xx_)((object)this._x__x_____x_x_x___x_xxx.Entry<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_x_xx__x_x__xxx_xx_>(change).CurrentValues.ToObject());
                changeCopy.BrainId = brainId;
                changeCopy.Id = idMap._x_xx_xx__xxx_x_xx_x_(changeCopy.Id);
                changeCopy.SourceId = idMap._x_xx_xx__xxx_x_xx_x_(changeCopy.SourceId);
                // ExtraAId and ExtraBId are remapped too, so all three references of a copied
                // change point into the new brain's rows.
                changeCopy.ExtraAId = idMap._x_xx_xx__xxx_x_xx_x_(changeCopy.ExtraAId);
                changeCopy.ExtraBId = idMap._x_xx_xx__xxx_x_xx_x_(changeCopy.ExtraBId);
                changeCopy.SyncReceivedId = null;
                changeCopy.SyncSentId = null;
                changeCopy.SyncUpdateDateTime = null;
                this._x__x_____x_x_x___x_xxx.Add<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_x_xx__x_x__xxx_xx_>(changeCopy);
            }
            foreach (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x setting in this._x__x_xxxx____xx__xxx_xx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x>())
            {
                this._x__x_____x_x_x___x_xxx.Remove<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x>(setting);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x settingCopy = (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x)((object)this._x__x_____x_x_x___x_xxx.Entry<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x>(setting).CurrentValues.ToObject());
                // The key is read from the copy before anything is reassigned. The new Id comes
                // from brainId and that key through a static method, not through idMap, so a
                // setting's id depends only on the brain and the key.
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.BrainSettingKey key = settingCopy._____xx__x___xxxxxxx____();
                settingCopy.BrainId = brainId;
                settingCopy.Id = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x._xxx_xxxxx_xx__x_x_xx__x(brainId, key);
                settingCopy.SyncReceivedId = null;
                settingCopy.SyncSentId = null;
                settingCopy.SyncUpdateDateTime = null;
                // Only the HomeThoughtId setting holds an id inside Value, so it is parsed and
                // remapped to point at the copied thought. Guid.Parse throws FormatException when
                // Value is not a Guid. That stops the method partway, with the earlier removals
                // and additions still pending in the context.
                if (key == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.BrainSettingKey.HomeThoughtId)
                {
                    Guid homeThoughtId = Guid.Parse(settingCopy.Value);
                    settingCopy.Value = idMap._x_xx_xx__xxx_x_xx_x_(homeThoughtId).ToString();
                }
                this._x__x_____x_x_x___x_xxx.Add<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x>(settingCopy);
            }
            foreach (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x__xx___xx_x_x__xxxx item in this._x__x_xxxx____xx__xxx_xx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x__xx___xx_x_x__xxxx>())
            {
                this._x__x_____x_x_x___x_xxx.Remove<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x__xx___xx_x_x__xxxx>(item);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x__xx___xx_x_x__xxxx itemCopy = (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x__xx___xx_x_x__xxxx)((object)this._x__x_____x_x_x___x_xxx.Entry<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x__xx___xx_x_x__xxxx>(item).CurrentValues.ToObject());
                itemCopy.BrainId = brainId;
                // Items carry no references here, so only their own key is remapped.
                itemCopy.Id = idMap._x_xx_xx__xxx_x_xx_x_(itemCopy.Id);
                itemCopy.SyncReceivedId = null;
                itemCopy.SyncSentId = null;
                itemCopy.SyncUpdateDateTime = null;
                this._x__x_____x_x_x___x_xxx.Add<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x__xx___xx_x_x__xxxx>(itemCopy);
            }
            foreach (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_xx____x________x fieldValue in this._x__x_xxxx____xx__xxx_xx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_xx____x________x>())
            {
                this._x__x_____x_x_x___x_xxx.Remove<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_xx____x________x>(fieldValue);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_xx____x________x fieldValueCopy = (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_xx____x________x)((object)this._x__x_____x_x_x___x_xxx.Entry<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_xx____x________x>(fieldValue).CurrentValues.ToObject());
                fieldValueCopy.BrainId = brainId;
                fieldValueCopy.Id = idMap._x_xx_xx__xxx_x_xx_x_(fieldValueCopy.Id);
                // FieldDefinitionId goes through the map with the other ids, so copied field
                // values refer to the remapped definition.
                fieldValueCopy.FieldDefinitionId = idMap._x_xx_xx__xxx_x_xx_x_(fieldValueCopy.FieldDefinitionId);
                fieldValueCopy.SyncReceivedId = null;
                fieldValueCopy.SyncSentId = null;
                fieldValueCopy.SyncUpdateDateTime = null;
                this._x__x_____x_x_x___x_xxx.Add<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_xx____x________x>(fieldValueCopy);
            }
            // This type comes from a separate source method, and it is the one type the tracker
            // below ignores. Its rows, like those of the two types after it, are only removed; no
            // copy is added for them.
            foreach (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx___x_x_x____xx_x__x obsolete in this.______x__x_xxxxxxxxxxx__())
            {
                this._x__x_____x_x_x___x_xxx.Remove<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx___x_x_x____xx_x__x>(obsolete);
            }
            foreach (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_x___xxx__xx_xx entity in this._x__x_xxxx____xx__xxx_xx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_x___xxx__xx_xx>())
            {
                this._x__x_____x_x_x___x_xxx.Remove<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_x___xxx__xx_xx>(entity);
            }
            foreach (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x_x_____x_x___xxx_x___ other in this._x__x_xxxx____xx__xxx_xx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x_x_____x_x___xxx_x___>())
            {
                this._x__x_____x_x_x___x_xxx.Remove<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x_x_____x_x___xxx_x___>(other);
            }
        }
        /// <summary>
        /// Applies each update as one raw SQL statement against T's table inside a single
        /// transaction. It returns the sum of the row counts that ExecuteSqlRaw reports.
        /// </summary>
        internal int _x_xxxx_x_xxxx__x_x_xxx<T>(WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_.___x____x___x__x_x_xx target, IEnumerable<WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_.__x__xx__xxx_x_xx__xxxxx> updates)
        {
            int result;
            // If any statement throws, Commit is never reached. Disposing the uncommitted
            // transaction then rolls back every statement already run in it.
            using (IDbContextTransaction transaction = this._x__x_____x_x_x___x_xxx.Database.BeginTransaction())
            {
                int affected = 0;
                // The table name for T is looked up once and reused for every statement in the
                // loop.
                string tableName = this._x__xxxxx___xx_xxx_____x<T>();
                using (IEnumerator<WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_.__x__xx__xxx_x_xx__xxxxx> enumerator = updates.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_.__x__xx__xxx_x_xx__xxxxx update = enumerator.Current;
                        // The statement text is built from decoded literals, the table name, and
                        // the string.Format forms of the target's property and the update's
                        // property. Only the value below travels as a parameter.
                        string sql = _xxxxxxx___x_xx__xx_xxx("", "Z\u000B\\ýD\u0013l^àø") + tableName + _xxxxxxx___x_xx__xx_xxx("Ì\u00A0¿V)KDgKO`_/<\u00062\0DVR^", "b:\u0080Ïå°.jí\u000E÷") + string.Format("{0}", target._xxxx____xxx_x_xxx__x_xx) + _xxxxxxx___x_xx__xx_xxx("zD<:<ÒÂ®ÎÕÇ÷\u0091\u0085\u009Fá", "º9C&¾.=Á}²") + string.Format("{0}", update.____xx_x_xx__xx___x____) + _xxxxxxx___x_xx__xx_xxx("", "I\u0080L\u001Fê\"á¤W");
                        object value = update._x_x___x____xx_xxx__x;
                        // When this flag is set, the value is sent as its Ticks count, a long,
                        // instead of the value itself.
                        if (this._x___xx_xx__xxxxxxxxx_x)
                        {
                            value = update._x_x___x____xx_xxx__x.Ticks;
                        }
                        // Each call returns the rows that statement affected. For example, three
                        // updates touching 1, 0 and 2 rows give 3. An empty updates sequence
                        // commits an empty transaction and returns 0.
                        affected += this._x__x_____x_x_x___x_xxx.Database.ExecuteSqlRaw(sql, new object[]
                        {
                            value
                        });
                    }
                }
                transaction.Commit();
                result = affected;
            }
            return result;
        }
        /// <summary>
        /// XORs each character with a mask derived from the key and its position. Because XOR
        /// undoes itself, running the result through again with the same key gives back the input.
        /// Only the first four key characters are used, and a shorter key throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static string _xxxxxxx___x_xx__xx_xxx(string encoded, string key)
        {
            // The four characters are added as ints and the sum is cast back to char, which keeps
            // it modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = encoded.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                // Example: seed 100 at index 2 gives (100 + 14) % 255 = 114, so that character is
                // XORed with 114. The mask stays within 0 to 254, so only the low eight bits of
                // any character change.
                characters[index] = (char)(characters[index] ^ ((seed + index * 7) % 255));
            }
            return new string(characters);
        }
        /// <summary>
        /// Context whose provider options come entirely from the supplied delegate. Its model is
        /// built by static configure methods on each entity type, each given the same flag.
        /// </summary>
        internal sealed class ___xxxx_xx_x_x_xx_x_xxx_ : DbContext
        {
            private readonly bool _modelFlag;
            private readonly Action<DbContextOptionsBuilder> _configure;
            public ___xxxx_xx_x_x_xx_x_xxx_(bool modelFlag, Action<DbContextOptionsBuilder> configure)
            {
                this._modelFlag = modelFlag;
                this._configure = configure;
            }
            protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
            {
                // The delegate runs on every OnConfiguring call. A null delegate passed to the
                // constructor fails here with NullReferenceException rather than at construction.
                this._configure(optionsBuilder);
            }
            /// <summary>
            /// Twelve entity types are configured here, one of them through a differently named
            /// method. These are the same twelve types that the tracker class below either records
            /// or skips.
            /// </summary>
            protected override void OnModelCreating(ModelBuilder modelBuilder)
            {
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___.__xx____xx__x_xxxx___xx_(this._modelFlag, modelBuilder);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x.__xx____xx__x_xxxx___xx_(this._modelFlag, modelBuilder);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_x_x__xx__x_x_xx_x__.__xx____xx__x_xxxx___xx_(this._modelFlag, modelBuilder);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx.__xx____xx__x_xxxx___xx_(this._modelFlag, modelBuilder);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x__xx___xx_x_x__xxxx.__xx____xx__x_xxxx___xx_(this._modelFlag, modelBuilder);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_xx____x________x.__xx____xx__x_xxxx___xx_(this._modelFlag, modelBuilder);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx.__xx____xx__x_xxxx___xx_(this._modelFlag, modelBuilder);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_x_xx__x_x__xxx_xx_.__xx____xx__x_xxxx___xx_(this._modelFlag, modelBuilder);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_.__xx____xx__x_xxxx___xx_(this._modelFlag, modelBuilder);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x_x_____x_x___xxx_x___.__xx____xx__x_xxxx___xx_(this._modelFlag, modelBuilder);
                // This type is configured through its own method, and it is the one the tracker's
                // handler skips.
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx___x_x_x____xx_x__x.__x__x__x_xxxxx_x__x__x_(this._modelFlag, modelBuilder);
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_x___xxx__xx_xx.__xx____xx__x_xxxx___xx_(this._modelFlag, modelBuilder);
            }
        }
        internal sealed partial class _x_x___xxx_xxx___x_xx_x_
        {
            /// <summary>
            /// Tracked entries filed by CLR type. Each list grows as the context starts tracking
            /// entities of that type.
            /// </summary>
            private readonly Dictionary<Type, List<EntityEntry>> _x_x__xxxx_xxxx__x_x = new Dictionary<Type, List<EntityEntry>>();
            /// <summary>
            /// The tracker subscribes in its constructor, so only entities tracked after
            /// construction are recorded.
            /// </summary>
            public _x_x___xxx_xxx___x_xx_x_(__x__x_____x_x_xx_xx_x__.___xxxx_xx_x_x_xx_x_xxx_ context)
            {
                // EF Core raises Tracked when an entity starts being tracked, either from a
                // tracking query or from Add or Attach.
                context.ChangeTracker.Tracked += new EventHandler<EntityTrackedEventArgs>(this.__xx__xx_x__xx_x______xx);
                // Lists are created up front for eleven types, because the handler indexes the
                // dictionary without checking. A tracked type with no list here would throw
                // KeyNotFoundException. Together with the one skipped type, these cover all twelve
                // types the context configures.
                this._x_x__xxxx_xxxx__x_x[typeof(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___)] = new List<EntityEntry>();
                this._x_x__xxxx_xxxx__x_x[typeof(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x)] = new List<EntityEntry>();
                this._x_x__xxxx_xxxx__x_x[typeof(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_x_x__xx__x_x_xx_x__)] = new List<EntityEntry>();
                this._x_x__xxxx_xxxx__x_x[typeof(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx)] = new List<EntityEntry>();
                this._x_x__xxxx_xxxx__x_x[typeof(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x__xx___xx_x_x__xxxx)] = new List<EntityEntry>();
                this._x_x__xxxx_xxxx__x_x[typeof(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_xx____x________x)] = new List<EntityEntry>();
                this._x_x__xxxx_xxxx__x_x[typeof(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx)] = new List<EntityEntry>();
                this._x_x__xxxx_xxxx__x_x[typeof(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_x_xx__x_x__xxx_xx_)] = new List<EntityEntry>();
                this._x_x__xxxx_xxxx__x_x[typeof(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xx_x_x___xxx__xx_xx)] = new List<EntityEntry>();
                this._x_x__xxxx_xxxx__x_x[typeof(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_)] = new List<EntityEntry>();
                this._x_x__xxxx_xxxx__x_x[typeof(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x_x_____x_x___xxx_x___)] = new List<EntityEntry>();
            }
            private void __xx__xx_x__xx_x______xx(object sender, EntityTrackedEventArgs e)
            {
                // Entries of this type are dropped before the dictionary lookup, which is why it
                // needs no list of its own.
                if (e.Entry.Metadata.ClrType == typeof(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx___x_x_x____xx_x__x))
                {
                    return;
                }
                // Entries are appended in the order the context begins tracking them, and nothing
                // here ever removes one.
                this._x_x__xxxx_xxxx__x_x[e.Entry.Metadata.ClrType].Add(e.Entry);
            }
        }
    }
}
