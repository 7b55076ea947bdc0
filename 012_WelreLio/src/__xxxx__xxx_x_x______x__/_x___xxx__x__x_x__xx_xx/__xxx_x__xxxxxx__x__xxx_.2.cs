/*
 * Runs full-text searches over a Lucene index and returns the stored documents of the hits. The
 * main search method builds a query from user text with two parsers, narrows it with identifier
 * and storage filters, sorts by score, then a string field, then reverse index order, and pages
 * with a ScoreDoc cursor passed by ref. A second method fetches the documents matching one
 * identifier term. A helper strips listed characters and words from query text for a last-chance
 * parse. Both search methods borrow an IndexSearcher from a shared manager, hand it back in
 * finally, add search time to shared counters, and write timing lines to the log and to a caller's
 * string list.
 */
using System ;
using System.Text ;
using System.Text.RegularExpressions ;
using System.Diagnostics ;
using System.Globalization ;
using System.Linq ;
using System.Collections.Generic ;
using System.Threading ;
using Lucene.Net.Analysis ;
using Lucene.Net.Analysis.Standard ;
using Lucene.Net.Documents ;
using Lucene.Net.QueryParsers ;
using Lucene.Net.QueryParsers.Classic ;
using Lucene.Net.QueryParsers.Flexible.Core ;
using Lucene.Net.QueryParsers.Flexible.Standard ;
using Lucene.Net.QueryParsers.Flexible.Standard.Config ;
using Lucene.Net.Index ;
using Lucene.Net.Search ;
using Lucene.Net.Store ;
using Lucene.Net.Util ;
using Lucene ;
using WelreLio._xx___x___xxxxxx_xxxxxx ;
using WelreLio._xxxxx_xx____x__xx_x_x_ ;
using WelreLio.Documents ;
using WelreLio.Exceptions ;
using WelreLio.Models._xx_x_xx_ ;
using WelreLio.Models.__x_xxxxx_xxxxx_xxx ;
using WelreLio.Utilities._x_x_x___x_ ;
using WelreLioCore ;
using WelreLioCore.Utilities ;
using WelreLio.__xxxx__xxx_x_x______x__._x___xxx__x__x_x__xx_xx ;
using WelreLio.Interfaces._x_x_x___x_ ;
using WelreLio.Models.__xx____x_x__xx_x ;
using WelreLio.Models ;
using WelreLio.Models._xx_x________ ;
using WelreLio.Utilities ;
using WelreLio.Models._________x_xxx__xx ;
using Ws = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____ ;
using ws = WelreLio._xx___x___xxxxxx_xxxxxx.__x_xxxxx_x_________xx ;

namespace WelreLio.__xxxx__xxx_x_x______x__._x___xxx__x__x_x__xx_xx
{
    public partial class __xxx_x__xxxxxx__x__xxx_ : ISearcher , IDisposable
    {
         /// <summary>
         /// Returns up to the requested count of stored documents for the query text. When the
         /// cursor is non-null the search continues after it, and the cursor is moved to the last
         /// hit returned. The final flag marks a retry that skips the multi-field
         /// StandardQueryParser; the method passes true itself when
         /// BooleanQuery.TooManyClausesException is thrown.
         /// </summary>
         private List < Document > __xx__xx___xx_xx_x__xx ( string _x_xxxxxxxx__x_____x__ , int __x_x_xxx_x____xxx__x_x_ , ref ScoreDoc ___x__x_x_xxx_x___xx_xx_ , Guid? _x_xx__belretec_ , List < Guid > _xxx_xxx____x___x_xxx_ , List < Guid > _x__xx_x__x____xxx_xx__x , List < string > ____xx_x_xxxxx_x______x_ , __xxx_x__xxxxxx__x__xxx_._xx______x_xxx_x___xxx_ _xxx___xxx__x___x_x__x_x , bool _x_xx__x_xx_xxxxx_xxxxx_ , CancellationTokenSource _xx__x______x_x__x_xx_x , bool _____xxx__xx___xx__x_x_x = false )
         {
            // Returning here happens before a searcher is acquired, so nothing needs releasing.
            if ( _xxx_xx_x___xx______ ) return new List < Document > ( ) ;
            // A zero or negative count returns an empty list rather than reaching Search, which
            // needs a positive number of hits.
            if ( __x_x_xxx_x____xxx__x_x_ <= 0 ) return new List < Document > ( ) ;
            // The searcher must be released exactly once. The finally at the end covers every
            // return path, and the recursive retry acquires and releases its own.
            IndexSearcher searcher = __xx___xxxxxx_x__x__xx_x . Acquire ( ) ;
            try
            {
                // A null token source means the search cannot be cancelled.
                if ( _xx__x______x_x__x_xx_x != null && _xx__x______x_x__x_xx_x . IsCancellationRequested ) return new List < Document > ( ) ;
                Query query = null ;
                StandardQueryParser _x_xx_xxxx_xx_xx_xxx_ = null ;
                Query _x________xxx_xx_x__x_ = null ;
                QueryParser _x_xxxxxxx_x_xx_x__x_ = null ;
                if ( ! string.IsNullOrEmpty ( _x_xxxxxxxx__x_____x__ ) )
                {
                     // Three text variants are built. The first two differ only in the second
                     // argument, and the third is first passed through the other helper. Each gets
                     // the inverse of the storage flag as its third argument.
                     string _xx___x__xx_x    = _xx_xxxxxx_xx_x__xx__x__ ( _x_xxxxxxxx__x_____x__ , false , ! _x_xx__x_xx_xxxxx_xxxxx_ ) ;
                     string _xx_______x_x_xx = _xx_xxxxxx_xx_x__xx__x__ ( _x_xxxxxxxx__x_____x__ , true , ! _x_xx__x_xx_xxxxx_xxxxx_ ) ;
                     string _____x_x_x____x_x_ = _xx_xxxxxx_xx_x__xx__x__ ( _xx___x_xx____xxxxx___x_ ( _x_xxxxxxxx__x_____x__ , false ) , false , ! _x_xx__x_xx_xxxxx_xxxxx_ ) ;
                     MatchCollection _xxxx_x_xx_ = _x_xx___xxxxxxxx____x_x . Matches ( _____x_x_x____x_x_ ) ;
                     // Matches are replaced from last to first, so rewriting one never shifts the
                     // Index of matches still waiting, even if lowercasing changes the length.
                     // With matches at 0 and 10, the one at 10 is rewritten first and 0 stays
                     // valid.
                     for ( int _x__x_x_x_x____x_x = _xxxx_x_xx_ . Count - 1 ; _x__x_x_x_x____x_x >= 0 ; _x__x_x_x_x____x_x -- )
                     {
                         Match _____xx_xxx_xxx_xx__ = _xxxx_x_xx_ [ _x__x_x_x_x____x_x ] ;
                         _____x_x_x____x_x_ = _____x_x_x____x_x_ . Remove ( _____xx_xxx_xxx_xx__ . Index ) + _____xx_xxx_xxx_xx__ . Value . ToLowerInvariant ( ) + _____x_x_x____x_x_ . Substring ( _____xx_xxx_xxx_xx__ . Index + _____xx_xxx_xxx_xx__ . Length ) ;
                     }

                     // The classic parser searches one default field with AND between terms, so "a
                     // b" requires both terms in that field.
                     _x_xxxxxxx_x_xx_x__x_ = new QueryParser ( LuceneVersion . LUCENE_48 , _x______xxxx_x__________ , ____x_xx_x__xxx__xx_x__x ){ DefaultOperator = Operator . AND } ;
                    // On retry this parser is never created and only the classic query is built,
                    // because expanding every term over many fields is what multiplies the
                    // clauses.
                    if ( ! _____xxx__xx___xx__x_x_x )
                    {
                     _x_xx_xxxx_xx_xx_xxx_ = new StandardQueryParser ( ____x_xx_x__xxx__xx_x__x ) ;
                     // With OR, a term found in any one of the listed fields is enough to match.
                     _x_xx_xxxx_xx_xx_xxx_ . DefaultOperator = StandardQueryConfigHandler . Operator . OR ;
                                          string [ ] _____x_x___xx___xx___x___ ;
                     // The mode picks the fields that unqualified terms expand to. Unknown values
                     // fall through to the widest set of nine fields.
                     switch ( _xxx___xxx__x___x_x__x_x )
                     {
                        case _xx______x_xxx_x___xxx_ . _x_x___x_x_xxxx__x__ :
                        _____x_x___xx___xx___x___ = new string[ ] { _xxxx_xxx_xxxxx_x______ , _x______xxxx_x__________ , ____xxxx_x___xx_xx_xx___ , _xx___xx____x___xx_xx_ , ____x_x___xx__xxxx_xxx_x , ___xxxxxx_x__x__x__xx__x } ;
                        break ;
                        case _xx______x_xxx_x___xxx_ . _xx___x__x____x_xxxxx___ :
                        _____x_x___xx___xx___x___ = new string[ ] { ____xxxx_x___xx_xx_xx___ , _xx___xx____x___xx_xx_ , ____x_x___xx__xxxx_xxx_x , _______x_x_xx___x_xx__x_ , ___x_xx__x_xx_____xx_xx } ;
                        break ;
                        case _xx______x_xxx_x___xxx_ . _____xxxxxx_____x__xx_xx :
                        _____x_x___xx___xx___x___ = new string[ ] { _xxxx_xxx_xxxxx_x______ , _x______xxxx_x__________ , ____xxxx_x___xx_xx_xx___ , _xx___xx____x___xx_xx_ , ____x_x___xx__xxxx_xxx_x , ___xxxxxx_x__x__x__xx__x , _______x_x_xx___x_xx__x_ , ___x_xx__x_xx_____xx_xx } ;
                        break ;
                        case _xx______x_xxx_x___xxx_ . _x__xx____xxx__x___xx___ :
                        _____x_x___xx___xx___x___ = new string[ ] { _x__x_x__x_xx_xxx_____xx } ;
                        break ;
                        case _xx______x_xxx_x___xxx_ . ___x__x_xxx__x___x___x :
                        default :
                        _____x_x___xx___xx___x___ = new string[ ] { _xxxx_xxx_xxxxx_x______ , _x______xxxx_x__________ , ____xxxx_x___xx_xx_xx___ , _xx___xx____x___xx_xx_ , ____x_x___xx__xxxx_xxx_x , ___xxxxxx_x__x__x__xx__x , _______x_x_xx___x_xx__x_ , ___x_xx__x_xx_____xx_xx , _x__x_x__x_xx_xxx_____xx } ;
                        break ;
                     }
                                          _x_xx_xxxx_xx_xx_xxx_ . SetMultiFields ( _____x_x___xx___xx___x___ ) ;
                     // Both numeric configs use precision step 4. Lucene range queries on
                     // trie-encoded numbers only match correctly when this equals the step the
                     // fields were indexed with.
                     int _x___x_xxxxx____x_x___x_ = 4 ;
                     // Numbers in range expressions are read with the current thread culture's
                     // number format.
                     var _xxxx_xx_x__xxx_x_xx__ = new _______xxxxx__xxxxxxxxxx ( NumberFormatInfo . CurrentInfo ) ;
                     var _x_x_xx_x___________x_ = new NumericConfig ( _x___x_xxxxx____x_x___x_ , _xxxx_xx_x__xxx_x_xx__ , NumericType . INT64 ) ;
                     var __xxxxx__xxx_x___ = new NumericConfig ( _x___x_xxxxx____x_x___x_ , _xxxx_xx_x__xxx_x_xx__ , NumericType . INT32 ) ;
                     // Two fields are parsed as 64-bit values and three as 32-bit. Any field not
                     // in this map is treated as text.
                     var _x___xxx___x_x_x__xx_x__x = new Dictionary < string , NumericConfig > ( )
                     {
                         { ___xxx______xx_xx___xx__ , _x_x_xx_x___________x_ } , { ___x__xx__xx__x_xxxx_x , _x_x_xx_x___________x_ } , { ___xx_xxxxx__xx_xxxx_xxx , __xxxxx__xxx_x___ } , { _xx___xxxxxxxx__x__xx_x , __xxxxx__xxx_x___ } , { _x_x_xxx__xx_x___x_x , __xxxxx__xxx_x___ }
                     } ;
                     _x_xx_xxxx_xx_xx_xxx_ . NumericConfigMap = _x___xxx___x_x_x__xx_x__x ;
                    }
                    try
                    {
                        if ( ! _____xxx__xx___xx__x_x_x )
                        {
                            // A null default field lets the configured multi-fields apply to
                            // unqualified terms.
                            query = _x_xx_xxxx_xx_xx_xxx_ . Parse ( _xx___x__xx_x , null ) ;
                            if ( _xx_______x_x_xx != _xx___x__xx_x )
                            {
                                var _x_xxxx_x__xxx_ = _x_xx_xxxx_xx_xx_xxx_ . Parse ( _xx_______x_x_xx , null ) ;
                                // Both variants are added as SHOULD, so a document matching either
                                // one is returned, and one matching both scores higher.
                                query = query == null ? _x_xxxx_x__xxx_ : new BooleanQuery { { query , Occur . SHOULD } , { _x_xxxx_x__xxx_ , Occur . SHOULD } } ;
                            }

                        }

                        // The classic query always joins as SHOULD, so the final text query is an
                        // OR of up to three parsed forms.
                        _x________xxx_xx_x__x_ = _x_xxxxxxx_x_xx_x__x_ . Parse ( _____x_x_x____x_x_ ) ;
                        query = query == null ? _x________xxx_xx_x__x_ : new BooleanQuery { { query , Occur . SHOULD } , { _x________xxx_xx_x__x_ , Occur . SHOULD } } ;
                     }
                    catch ( Exception _xx__xx_x______x_ )
                    {
                        try
                        {
                            // After any parse failure, both parsers are retried on the
                            // preprocessed text only. On the retry path the standard parser step
                            // is skipped.
                            if ( ! _____xxx__xx___xx__x_x_x ) query = _x_xx_xxxx_xx_xx_xxx_ . Parse ( _____x_x_x____x_x_ , null ) ;
                            _x________xxx_xx_x__x_ = _x_xxxxxxx_x_xx_x__x_ . Parse ( _____x_x_x____x_x_ ) ;
                            query = query == null ? _x________xxx_xx_x__x_ : new BooleanQuery { { query , Occur . SHOULD } , { _x________xxx_xx_x__x_ , Occur . SHOULD } } ;
                        }

                        catch ( Exception )
                        {
                             // As a last resort the raw text is cleaned and an error is logged
                             // with the original text, the cleaned text and the first exception
                             // message.
                             string x_xx__x_x_x__xxxx__x__x = _xxxx__x___xx___xx_xx_x ( _x_xxxxxxxx__x_____x__ ) ;
                            __xx____xx_x_xxx____xxx_ . _x__x_xx__x__xx_xx_xx___ ( Ws . _x_x_x_____xx_xxxx_x_xxx ( __xx_x__x_x_____xx_xxx_ ( "\u0013+#+:F\u0008\u000C\u0018çùäþñË\u008CÜÔá©»¢¸\u0089\u009B\u0086Ùug/exEYQQ`!!'|\u0012\u001F\u0014\n\u0006¦¯" , "uyx7V{|nos - search error" ) + _x_xxxxxxxx__x_____x__ + __xx_x__x_x_____xx_xxx_ ( "mx}7\u0002\u001F\tìîèüùÇ\u008AÅ×\u009Fä" , "!¹Ø\u009Bk¨¤" ) + x_xx__x_x_x__xxxx__x__x + __xx_x__x_x_____xx_xxx_ ( "áäñ" , "\u00103ý\u00820ÆT" ) + _xx__xx_x______x_ . Message , Array . Empty < object > ( ) ) , 1153 ) ;
                            // If cleaning leaves nothing, an empty list is returned; the finally
                            // still releases the searcher.
                            if ( string.IsNullOrWhiteSpace ( x_xx__x_x_x__xxxx__x__x ) ) return new List < Document > ( ) ;
                            // An exception thrown by this parse leaves the method.
                            query = _x_xx_xxxx_xx_xx_xxx_ . Parse ( x_xx__x_x_x__xxxx__x__x , null ) ;
                        }

                    }

                }

                // Filter by parentId if specified
                if ( _x_xx__belretec_ . HasValue )
                {
                    // Constant scoring keeps filter clauses from changing the ranking.
                    // Guid.ToString() gives the lowercase hyphenated form, which must equal the
                    // indexed term.
                    var _xxx_x_x_xx__x__ = new ConstantScoreQuery ( new TermQuery ( new Term ( _x_xxx_xxxx___xx_x_x_x_x , _x_xx__belretec_ . ToString ( ) ) ) ) ;
                    query = query == null ? new BooleanQuery { { _xxx_x_x_xx__x__ , Occur . MUST } } : new BooleanQuery { { query , Occur . MUST } , { _xxx_x_x_xx__x__ , Occur . MUST } } ;
                }

                // Filter by instance ids if specified
                if ( _x__xx_x__x____xxx_xx__x != null && _x__xx_x__x____xxx_xx__x . Count > 0 )
                {
                    // Inside this group each id is SHOULD, and the group is MUST. Ids A and B give
                    // +(A B): a document must carry at least one of them.
                    BooleanQuery _x__xx__xxxxx_ = new BooleanQuery ( ) ;
                    foreach ( Guid _xx__xxx____xx_ in _x__xx_x__x____xxx_xx__x )
                    {
                         var _x_xxxx__x____x__xxx__x__ = new ConstantScoreQuery ( new TermQuery ( new Term ( _x_xxx_xxxx___xx_x_x_x_x , _xx__xxx____xx_ . ToString ( ) ) ) ) ;
                        _x__xx__xxxxx_ . Add ( _x_xxxx__x____x__xxx__x__ , Occur . SHOULD ) ;
                    }

                    query = query == null ? new BooleanQuery { { _x__xx__xxxxx_ , Occur . MUST } } : new BooleanQuery { { query , Occur . MUST } , { _x__xx__xxxxx_ , Occur . MUST } } ;
                }

                // Exclude ids in the list if specified
                if ( _xxx_xxx____x___x_xxx_ != null && _xxx_xxx____x___x_xxx_ . Count > 0 )
                {
                     // The existing query is kept as MUST and each listed id is added as MUST_NOT.
                     BooleanQuery _x__xx_xx__xx__x_x = query == null ? new BooleanQuery ( ) : new BooleanQuery { { query , Occur . MUST } } ;
                    foreach ( Guid _xx__xxx____xx_ in _xxx_xxx____x___x_xxx_ )
                    {
                        var _x_xxxx__x____x__xxx__x__ = new ConstantScoreQuery ( new TermQuery ( new Term ( _x_xxx_xxxx___xx_x_x_x_x , _xx__xxx____xx_ . ToString ( ) ) ) ) ;
                        _x__xx_xx__xx__x_x . Add ( _x_xxxx__x____x__xxx__x__ , Occur . MUST_NOT ) ;
                    }

                    query = _x__xx_xx__xx__x_x ;
                }

                // Filter by storage data
                if ( _x_xx__x_xx_xxxxx_xxxxx_ )
                {
                     BooleanQuery _xxxx_xxxxxxxx__x_x = query == null ? new BooleanQuery ( ) : new BooleanQuery { { query , Occur . MUST } } ;
                    // Equal lower and upper bounds, both inclusive, make this an exact match on
                    // the converted ATTACH value. The next clause does the same for NOSTORAGE on
                    // the second field, and both clauses are MUST.
                    var _x_x__x__x_xxxxxxxx__x = new ConstantScoreQuery ( NumericRangeQuery . NewInt32Range ( __x_xxxx___xx_x_x___ , ( int ? ) ws . _xxxx____x___x__xx___x__ ( ___x__xxxxxxx___xxx_x___ . ____xxxxxxx__x__xxxx_x_x . ATTACH ) , ( int ? ) ws . _xxxx____x___x__xx___x__ ( ___x__xxxxxxx___xxx_x___ . ____xxxxxxx__x__xxxx_x_x . ATTACH ) , true , true ) ) ;
                    _xxxx_xxxxxxxx__x_x . Add ( _x_x__x__x_xxxxxxxx__x , Occur . MUST ) ;
                    var _xx__xxx__xxx_x_xxxxx = new ConstantScoreQuery ( NumericRangeQuery . NewInt32Range ( ___xx_xxxxx__xx_xxxx_xxx , ( int ? ) ws . _xxxx____x___x__xx___x__ ( ___x__xxxxxxx___xxx_x___ . _x___x_xx_x_x_x___xx___ . NOSTORAGE ) , ( int ? ) ws . _xxxx____x___x__xx___x__ ( ___x__xxxxxxx___xxx_x___ . _x___x_xx_x_x_x___xx___ . NOSTORAGE ) , true , true ) ) ;
                    _xxxx_xxxxxxxx__x_x . Add ( _xx__xxx__xxx_x_xxxxx , Occur . MUST ) ;
                    query = _xxxx_xxxxxxxx__x_x ;
                }

                var timerbuild = Stopwatch.StartNew ( ) ;
                // A reversed document-order sort is the last tie-breaker, so among equal scores
                // and equal string values the later-indexed document comes first.
                var sortField = new SortField ( null , SortFieldType . DOC , true ) ;
                // SearchAfter needs a cursor produced by a search with this same Sort, so every
                // page must be sorted identically.
                var _x____x_xxx____xx__x = new Sort ( SortField . FIELD_SCORE , new SortField ( ___xxxx___xxx_xxx_xxxxx_ , SortFieldType . STRING ) , sortField ) ;
                ScoreDoc [ ] _xx_x_x_xxx__xx__xx = Array . Empty < ScoreDoc > ( ) ;
                try
                {
                    // A null cursor starts from the first page.
                    _xx_x_x_xxx__xx__xx = ___x__x_x_xxx_x___xx_xx_ == null ? searcher . Search ( query , __x_x_xxx_x____xxx__x_x_ , _x____x_xxx____xx__x ) . ScoreDocs : searcher . SearchAfter ( ___x__x_x_xxx_x___xx_xx_ , query , __x_x_xxx_x____xxx__x_x_ , _x____x_xxx____xx__x ) . ScoreDocs ;
                    // LastOrDefault leaves the cursor null when there are no hits, so the next
                    // call starts again from the first page.
                    ___x__x_x_xxx_x___xx_xx_ = _xx_x_x_xxx__xx__xx . LastOrDefault ( ) ;
                 }
                catch ( BooleanQuery . TooManyClausesException _xxxxx_x_xx_xx_x_x_x_ )
                {
                    // An overflow during the retry is rethrown, so recursion goes at most one
                    // level deep.
                    if ( _____xxx__xx___xx__x_x_x ) throw ;
                    __xx____xx_x_xxx____xxx_ . __x___x_xxxxx_xxx___xx__ ( Ws . _x_x_x_____xx_xxxx_x_xxx ( __xx_x__x_x_____xx_xxx_ ( "-:=936+â\"(\u008B«±£" , "\n¼RÉx\u0010\u0088|kÂ" ) + _x_xxxxxxxx__x_____x__ + __xx_x__x_x_____xx_xxx_ ( "èñ¯¾\u0095Í\u0091\u0083sk\u007F|zB\u0003\u0014k';68,\u0008\u0005\u001D\u001D¡úîá½ÊÊßÜà¨\u00A0¹¥Ã\u0099\u0094\u0099rdf;<fRR]O2$;5XI" , "*\u000C\u0016~\u00A0\u000BE)\r" ) + _xxxxx_x_xx_xx_x_x_x_ , Array . Empty < object > ( ) ) , 1216 ) ;
                    // The retry passes the same arguments and the same ref cursor, with the retry
                    // flag set so only the classic parser is used.
                    return __xx__xx___xx_xx_x__xx ( _x_xxxxxxxx__x_____x__ , __x_x_xxx_x____xxx__x_x_ , ref ___x__x_x_xxx_x___xx_xx_ , _x_xx__belretec_ , _xxx_xxx____x___x_xxx_ , _x__xx_x__x____xxx_xx__x , ____xx_x_xxxxx_x______x_ , _xxx___xxx__x___x_x__x_x , _x_xx__x_xx_xxxxx_xxxxx_ , _xx__x______x_x__x_xx_x , true ) ;
                }

                // When this field is set, search time and count are not added to the shared
                // totals.
                if ( ! __x__x_xxxx_x_xx__xx____ )
                {
                    ___x__x_xx__x__x_xx_xxx += timerbuild . ElapsedMilliseconds ;
                    _xxx____xxx__x__x_x_ ++ ;
                }

                // записать в лог с отметкой о том, сколько времени потрачено на запрос             
                var errorBuild = __xx_x__x_x_____xx_xxx_ ( "66#06å¦¢ÓøËÚòÇÆÂÈÈô\"týøíçïûåÓÌÕÒ½æä§¬·µýÖÕÝ·àøôôÎÒÑÆ¦®âéìçÎÑÑÙ" , "'13óyÍ\rÈmi0\u0085" ) + $"{_x_xxxxxxxx__x_____x__}" + __xx_x__x_x_____xx_xxx_ ( "gl<<A\u001B\n\u0017\u000Fçã²íÙ×Ë\u0095" , "â:Âed\u0018ïÕù\u008E,/Rx#Ü" ) + $"{_xxx___xxx__x___x_x__x_x}" + __xx_x__x_x_____xx_xxx_ ( "R\u001Aïêþùù×ÏÕ\u0098Ö¨í" , "" ) + $"{timerbuild.ElapsedMilliseconds:N0}" + __xx_x__x_x_____xx_xxx_ ( "8rU\rCR6!p" , "&\u008CròÔ." ) + $"{_xx_x_x_xxx__xx__xx.Length}" + __xx_x__x_x_____xx_xxx_ ( "\u0099¨®º¦ò" , "" ) ;
                __xx____xx_x_xxx____xxx_ . _x__x_xx__x__xx_xx_xx___ ( Ws . _x_x_x_____xx_xxxx_x_xxx ( errorBuild , Array . Empty < object > ( ) ) , 1227 ) ;
                // The caller's list is optional here.
                ____xx_x_xxxxx_x______x_ ? . Add ( errorBuild ) ;
                // The empty result is returned only after the timing line has been logged.
                if ( _xx_x_x_xxx__xx__xx . Length == 0 ) return new List < Document > ( ) ;

                List < Document > results = new List < Document > ( ) ;
                foreach ( var scoreDoc in _xx_x_x_xxx__xx__xx ) 
                {            
                    // Cancellation during loading returns the documents loaded so far, though the
                    // cursor has already moved to the last hit.
                    if ( _xx__x______x_x__x_xx_x != null && _xx__x______x_x__x_xx_x . IsCancellationRequested ) break ;
                    // Doc loads only the stored fields of each hit.
                    var doc = searcher . Doc ( scoreDoc . Doc ) ;
                    results . Add ( doc ) ;
                }

                string _xxxx_x_xx_x_xx_x = __xx_x__x_x_____xx_xxx_ ( "3##%3$" , "®\u00A0·É-\u001F(\u0086Ð" ) + _x_xxxxxxxx__x_____x__ + __xx_x__x_x_____xx_xxx_ ( "Y¢æö·íÀÍÁÙ©è»¯\u00AD\u0081Ë" , "N\u0098ã°O\u00ADxx" ) + $"{_xxx___xxx__x___x_x__x_x}" + __xx_x__x_x_____xx_xxx_ ( "\u001E#><7A\0\u0006\u0002\u000E¤èýôÐËËÁÙ§ê¸¶ÿ" , "ãW\u00ADU\u00A0?NÇ\u0098¬2Oü\u001B" ) + $"{timerbuild.ElapsedMilliseconds}" + __xx_x__x_x_____xx_xxx_ ( "(4zz|L6" , "Ö" ) + $"{_xx_x_x_xxx__xx__xx.Length}" + __xx_x__x_x_____xx_xxx_ ( "\nYQK5c" , "¢\u0016â\u008EíÁ¶Õ" ) ;
                __xx____xx_x_xxx____xxx_ . _x__x_xx__x__xx_xx_xx___ ( Ws . _x_x_x_____xx_xxxx_x_xxx ( _xxxx_x_xx_x_xx_x , Array . Empty < object > ( ) ) , 1245 ) ;
                ____xx_x_xxxxx_x______x_ ? . Add ( _xxxx_x_xx_x_xx_x ) ;
                return results ;
             }
             finally
             {
                 // The searcher goes back to the manager on every exit path, including exceptions
                 // and early returns.
                 __xx___xxxxxx_x__x__xx_x . Release ( searcher ) ;
             }

         }

         /// <summary>
         /// Returns up to the given count of documents whose identifier term equals the Guid.
         /// Results are sorted by the string field, then reverse document order, with no text query
         /// and no paging. The log list must be non-null because lines are added to it without a
         /// null check.
         /// </summary>
         private List < Document > ____xx__x__xxx__x__xx___ ( Guid _x_xx__x__x_______xxxxx , int _x____xxx_xx_x___x__x_ , List < string > _xx___x_____xx_xxx___x_x , CancellationTokenSource _x_x___x______xxx_xxx__x )
         {
            // The brace after the return opens a plain block; the early return happens before any
            // searcher is acquired.
            if ( _xxx_xx_x___xx______ ) return new List < Document > ( ) ; {
            var _xx__xx__xx__x_xx_x_x = __xx___xxxxxx_x__x__xx_x . Acquire ( ) ;
            try
             {
                if ( _x_x___x______xxx_xxx__x != null && _x_x___x______xxx_xxx__x . IsCancellationRequested ) return new List < Document > ( ) ;
                Query query = null ;
                 var _xx_x__xx_x_xx__xx__ = new ConstantScoreQuery ( new TermQuery ( new Term ( _x_xxx_xxxx___xx_x_x_x_x , _x_xx__x__x_______xxxxx . ToString ( ) ) ) ) ;
                // The query is still null at this point, so the result is always a BooleanQuery
                // with one MUST clause.
                query = query == null ? new BooleanQuery { { _xx_x__xx_x_xx__xx__ , Occur . MUST } } : new BooleanQuery { { query , Occur . MUST } , { _xx_x__xx_x_xx__xx__ , Occur . MUST } } ;
                var timer = Stopwatch.StartNew ( ) ;
                var sortField = new SortField ( null , SortFieldType . DOC , true ) ;
                // Score is not part of this sort, so order depends only on the string field and
                // index position.
                var x_x_x_xx__x___xxxxxxxx = new Sort ( new SortField ( ___xxxx___xxx_xxx_xxxxx_ , SortFieldType . STRING ) , sortField ) ;
                ScoreDoc [ ] _xxx_xx__x_x_xx_xxx_xx = _xx__xx__xx__x_xx_x_x . Search ( query , _x____xxx_xx_x___x__x_ , x_x_x_xx__x___xxxxxxxx ) . ScoreDocs ;
                 // Unlike the main search, time and count are always added to the shared totals.
                 ___x__x_xx__x__x_xx_xxx += timer . ElapsedMilliseconds ;
                _xxx____xxx__x__x_x_ ++ ;
                string x_xx_x_xxx__xx__xx = __xx_x__x_x_____xx_xxx_ ( "ÉéúðîÍËÝ\u0098Ì£¬¦¸\u008AÉ\u0084\u0098Þah`;CE\\\u0017W+l1(\0\u0001\u0001V" , "mLD@BC^\u0096âòéò¼ðêá½È" ) + $"{_x_xx__x__x_______xxxxx}" + __xx_x__x_x_____xx_xxx_ ( "\u00ADç®ä\u00932" , "bòtÛ·\u009B" ) + $"{timer.ElapsedMilliseconds}" + __xx_x__x_x_____xx_xxx_ ( "Q\u0015\u000C¦úýïÊ\u0089" , "A¼ÊÚ§ãª" ) + $"{_xxx_xx__x_x_xx_xxx_xx.Length}" + __xx_x__x_x_____xx_xxx_ ( "9HNZF\u0012" , "\u0015w&f\u0094ú" ) ;
                __xx____xx_x_xxx____xxx_ . _x__x_xx__x__xx_xx_xx___ ( Ws . _x_x_x_____xx_xxxx_x_xxx ( x_xx_x_xxx__xx__xx , Array . Empty < object > ( ) ) , 1286 ) ;
                _xx___x_____xx_xxx___x_x . Add ( x_xx_x_xxx__xx__xx ) ;
                  // The empty result is returned after the first timing line has been logged.
                  if ( _xxx_xx__x_x_xx_xxx_xx . Length == 0 ) return new List < Document > ( ) ;
                 
                List < Document > _x__x_xx__xxxx_ = new List < Document > ( ) ;
                foreach ( var scoreDoc in _xxx_xx__x_x_xx_xxx_xx )
                {
                    // Cancellation returns the documents loaded so far.
                    if ( _x_x___x______xxx_xxx__x != null && _x_x___x______xxx_xxx__x . IsCancellationRequested ) break ;
                    var _x_x_xx_x______x_xx__x = _xx__xx__xx__x_xx_x_x . Doc ( scoreDoc . Doc ) ;
                    _x__x_xx__xxxx_ . Add ( _x_x_xx_x______x_xx__x ) ;
                }
                string _x_________xxxxxxxx_xx = __xx_x__x_x_____xx_xxx_ ( "çÂÚÁÕ\u00AD\u00ADñ¼°\u0085\u0098\u0099\u009Em~b8yTBY\u001B* $$~\u0003\u0003\u0001Zæíû¶üÈÇ\u0092Ð®ç¬§½\u008A\u0084Ñ" , "Di¸:°$\u0008ç¹V\u0017" ) + $"{_x_xx__x__x_______xxxxx}" + __xx_x__x_x_____xx_xxx_ ( "¼ÀÅÜÈÓ£¹±¿Â\u0080\u009E×" , "tªm\u0010´\r" ) + $"{timer.ElapsedMilliseconds}" + __xx_x__x_x_____xx_xxx_ ( "×\u0093u-crVA\u0010" , "\u0017n\u0084íñß2\u001Be" ) + $"{_xxx_xx__x_x_xx_xxx_xx.Length}" + __xx_x__x_x_____xx_xxx_ ( "#bxll\u0008" , "Ôª\u0092ðÛ¡íú" ) ;
                __xx____xx_x_xxx____xxx_ . _x__x_xx__x__xx_xx_xx___ ( Ws . _x_x_x_____xx_xxxx_x_xxx ( _x_________xxxxxxxx_xx , Array . Empty < object > ( ) ) , 1304 ) ;
                _xx___x_____xx_xxx___x_x . Add ( _x_________xxxxxxxx_xx ) ;
                return _x__x_xx__xxxx_ ;
             }
             finally
             {
                 // The searcher is released on every exit path.
                 __xx___xxxxxx_x__x__xx_x . Release ( _xx__xx__xx__x_xx_x_x ) ;
             }

             }

         }

         /// <summary>
         /// Builds fallback query text by turning each listed character into a space and then
         /// dropping any word found in the word collection. The remaining words are joined with a
         /// separator, and the ends are trimmed. If ':' were listed and "and" were a listed word,
         /// "cat:dog and fish" would become the words cat, dog, fish.
         /// </summary>
         private string _xxxx__x___xx___xx_xx_x ( string _x________xxxxx___x_xx__ )
         {
             // Turning these characters into spaces makes them split points, so they disappear
             // from the output.
             foreach ( var _xx__x_x____x_ in ___x_xx__xx_x_xxxxxxxxx )
                _x________xxxxx___x_xx__ = _x________xxxxx___x_xx__ . Replace ( _xx__x_x____x_ , ' ' ) ;
             // Removing empty entries means runs of spaces, including those from replaced
             // characters, produce no empty words.
             var _xx__xx__xx_x_x__x = _x________xxxxx___x_xx__ . Split ( new [ ] {' '} , StringSplitOptions . RemoveEmptyEntries ) ;
             var _x___xx_xx_______x_ = new StringBuilder ( ) ;
            foreach ( var _x_x_x_____xx__________ in _xx__xx__xx_x_x__x )
             {
                 // The separator is added after every kept word, including the last. Repeated
                 // words are kept each time they occur.
                 if ( ! _____xxxx_xx___xx___x_ . Contains ( _x_x_x_____xx__________ ) ) _x___xx_xx_______x_ . Append ( _x_x_x_____xx__________ + __xx_x__x_x_____xx_xxx_ ( "\u0018" , "DåÑ<È\u009C\u0002à\n" ) ) ;
             }

             // Trim removes only whitespace. Empty input, or input whose every word is removed,
             // yields an empty string, which the caller treats as nothing to search.
             return _x___xx_xx_______x_ . ToString ( ) . Trim ( ) ;
         }

    }

}
