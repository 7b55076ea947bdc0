/*
 * Defines the Entity Framework Core entities of the local database: accounts, brain state, brain
 * activations, auto-sync flags, past-thoughts lists and attachments awaiting revert. Each class
 * has a static Configure that registers it with the ModelBuilder and calls
 * EntityBase.ConfigureModel. When convertGuids is true, Configure also maps the Guid columns the
 * class declares to strings, and some DateTime columns to ticks. List data lives in a NotMapped
 * property, and a string column turns it into JSON on each read and parses the JSON back on each
 * write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Newtonsoft.Json;
using EntityBase = WelreLio.Client.Database.EntityBase;

namespace WelreLio.Client.Objects
{
/// <summary>
/// Holds one user's profile, endpoint, token and session data. The constructor gives each instance
/// a random Id, and CompareTo orders accounts by name.
/// </summary>
[Table ("Accounts")]
public class Account : EntityBase, System . IComparable
{
/// <summary>
/// Matches the default of an int, so a new Account has this AccountKey until another is assigned.
/// </summary>
public const int DefaultAccountKey = 0 ;
public static void Configure ( bool convertGuids , ModelBuilder modelBuilder )
{
EntityTypeBuilder < Account > builder = modelBuilder . Entity < Account > ( ) ;
EntityBase . ConfigureModel ( convertGuids , builder ) ;
// With conversion, each Guid column is stored as its string form, including the nullable
// SessionId. EF does not pass a null to a converter, so a null SessionId stays null.
if ( convertGuids )
{
		builder . Property < System.Guid > ( account => account . UserId ) . HasConversion < string > ( ) ;
		builder . Property < System.Guid > ( account => account . EndpointId ) . HasConversion < string > ( ) ;
		builder . Property < System.Guid > ( account => account . AuthenticationTokenId ) . HasConversion < string > ( ) ;
		builder . Property < System.Guid? > ( account => account . SessionId ) . HasConversion < string > ( ) ;
  }
		}

/// <summary>
/// The IndexedColumnAttribute marks UserId as a unique index.
/// </summary>
[WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute ( IsUnique = true ) ]
[Column ( "UserId" ) ] public System . Guid UserId { get ; set ; }
[Column ( "Username" ) ] public string Username { get ; set ; }
[Column ( "FirstName" ) ] public string FirstName { get ; set ; }
/// <summary>
/// XORs each char of text with a value derived from key. The seed is the sum of the first four
/// chars of key, and position i uses (seed + 7 * i) % 255, which always lies in 0 to 254.
/// </summary>
static string Decode (string text,string key)
{
// The four chars are added as ints, and the cast back to char wraps the sum modulo 65536.
var seed = ( char ) ( key [0] + key[1] + key[2] + key[3] );
var chars = text.ToCharArray();
for ( int index = 0; index < chars.Length; index++ )
{
// For example, with a seed of 300, the char at index 2 is XORed with (300 + 14) % 255 = 59. XOR is
// its own inverse, so running the same key over the output gives back the input.
chars[index] = ( char ) ( chars[index] ^ ( ( seed + ( index * 7 ) ) % 255 ));
            }

		
return new string ( chars );
}

[Column ( "LastName" ) ] public string LastName { get ; set ; }
[Column ( "EmailAddress" ) ] public string EmailAddress { get ; set ; }
[Column ( "OfflineAccessToken" ) ] public string OfflineAccessToken { get ; set ; }
[Column ( "EndpointId" ) ] public Guid EndpointId { get ; set ; }
[WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute ( IsUnique = true ) ]
[Column ( "AccountKey" ) ] public int AccountKey { get ; set ; }
/// <summary>
/// Joins a Decode result to AccountKey padded to at least two digits. Key 3 gives "03", 12 gives
/// "12", and 123 stays "123". The value is not stored and is rebuilt on each read.
/// </summary>
[NotMapped ( ) ]
public string AccountFolderName => ( Decode("\r","¨X¶\u00A0") + AccountKey . ToString ( ) . PadLeft ( 2 , '0' ) ) ;
/// <summary>
/// A null EmailAddress gives false through the ?? fallback. Otherwise the property tests, ignoring
/// case, whether the address ends with a Decode result.
/// </summary>
[NotMapped ( ) ]
public bool IsStaffEmail { get { return ( ( EmailAddress ?. EndsWith ( Decode("","Q\u008Bvt·2") , StringComparison . InvariantCultureIgnoreCase ) ?? false ) ) ; } }
[Column ( "IsAuthenticated" ) ] public bool IsAuthenticated { get ; set ; }
[Column ( "AuthenticationTokenId" ) ] public Guid AuthenticationTokenId { get ; set ; }
[Column ( "SessionId" ) ] public Guid? SessionId { get ; set ; }
/// <summary>
/// The stored column holds GroupIds as a JSON array. EF reads through the getter and writes through
/// the setter, so code should change GroupIds rather than this text.
/// </summary>
[Column ( "GroupIds" ) ] public string GroupIdsJson 
{
get => ( JsonConvert . SerializeObject ( GroupIds ) ) ;set
 {
// Null or empty column text resets GroupIds to an empty list instead of passing that text to the
// JSON parser.
if ( ! string . IsNullOrEmpty ( value ) )
GroupIds = ( JsonConvert . DeserializeObject < List < Guid > > ( value ) ) ;
		else GroupIds = ( new List < Guid > ( ) ) ;
		}
	
}

/// <summary>
/// Starts empty, so a new Account stores "[]" rather than "null".
/// </summary>
[NotMapped ( ) ]
public List < Guid > GroupIds { get ; set ; } = ( new List < Guid > ( ) ) ;
/// <summary>
/// EF also runs this constructor when it loads a row, then replaces the random Id with the stored
/// key.
/// </summary>
public Account ( ) {Id= ( System . Guid . NewGuid ( ) ) ;}
public int CompareTo ( object obj ) {
Account other = ( obj as Account ) ;
if ( obj == null ) { return ( - 1 ) ; }
 // Compares "LastName + separator + FirstName" strings with the culture-sensitive
 // string.CompareTo. A null name adds nothing to the concatenation. A null argument returns -1, so
 // this instance sorts before it.
 return ( ( ( LastName + Decode("\a","½½©¯þ") + FirstName ) . CompareTo ( other . LastName + Decode("\xAD","º¾¤±") + other . FirstName ) ));
 }
	
/// <summary>
/// The Guid is parsed from a Decode result once, when the Account type is initialized.
/// </summary>
public static Guid WellKnownUserId = ( Guid . Parse ( Decode("µ¼£ª\u0091\u0098\u009F\u0086\u0090ôûâéÍ×ÞÅÌ);\")\u0010\n\u001E\u0005\u000CszahoV]DJ","\u008C\u008BC*}") ) ) ;
public static readonly string SpecialUsername = ( Decode(" L³","") ) ;
}

/// <summary>
/// Records a user, brain and attachment triple. Its Id is computed from those three Guids rather
/// than drawn at random.
/// </summary>
[Table ("AttachmentsToRevert")]
public sealed class AttachmentToRevert : EntityBase
{
 public static void Configure ( bool convertGuids , ModelBuilder modelBuilder ) 
{
 EntityTypeBuilder < AttachmentToRevert > builder = modelBuilder . Entity < AttachmentToRevert > ( ) ;
 EntityBase . ConfigureModel ( convertGuids , builder ) ;
 if ( convertGuids )
 {
 builder . Property < System.Guid > ( attachment => attachment. BrainId ) . HasConversion < string > ( ) ;
builder . Property < System.Guid > ( attachment => attachment. UserId ) . HasConversion < string > ( ) ;
builder . Property < System.Guid > ( attachment => attachment. AttachmentId ) . HasConversion < string > ( ) ;
} }
/// <summary>
/// Gets its Id from MakeId using the same three Guids, where the other Create methods call
/// Guid.NewGuid.
/// </summary>
public static AttachmentToRevert Create ( Guid userId, Guid brainId, Guid attachmentId ) 
{
return(new AttachmentToRevert 
{ Id= MakeId ( userId , brainId , attachmentId ) , UserId= userId , BrainId= brainId , AttachmentId= attachmentId});}
public static System . Guid MakeId ( System . Guid userId , System . Guid brainId , System . Guid attachmentId )
{
// Writes brainId and attachmentId back to back in the default 36-char hyphenated form, 72 chars in
// all. It passes that text with userId to GuidUtility.Create.
return ( WelreLio . Common . GuidUtility . Create ( userId , ( string . Format ( "{0}{1}" , brainId , attachmentId ) ) ) ) ;
}
[Column ( "UserId" ) ] public System . Guid UserId { get ; set ; }
[Column ( "BrainId" ) ] public System . Guid BrainId { get ; set ; }
[Column ( "AttachmentId" ) ] public System . Guid AttachmentId { get ; set ; }
 }

/// <summary>
/// Has internal access. Configure does only the base setup because the class declares no Guid or
/// DateTime columns of its own.
/// </summary>
[Table ("Brains")]
sealed class BrainRecord : EntityBase
{
 public static void Configure ( bool convertGuids , ModelBuilder modelBuilder ) 
{
 EntityTypeBuilder < BrainRecord > builder = modelBuilder . Entity < BrainRecord > ( ) ;
 EntityBase . ConfigureModel ( convertGuids , builder ) ;
 }
/// <summary>
/// EF maps the enum by default to its underlying integer value.
/// </summary>
[Column ( "BrainState" ) ] public WelreLio.Core.Enums.BrainState State { get ; set ; }
[Column ( "BrainStateContext" ) ] public string StateContext { get ; set ; }
 }

[Table ("BrainActivations")]
public sealed class BrainActivation : EntityBase
{
 public static void Configure ( bool convertGuids , ModelBuilder modelBuilder ) 
{
 EntityTypeBuilder < BrainActivation > builder = modelBuilder . Entity < BrainActivation > ( ) ;
 EntityBase . ConfigureModel ( convertGuids , builder ) ;
 if ( convertGuids )
 {
 builder . Property < System.Guid > ( activation => activation. BrainId ) . HasConversion < string > ( ) ;
builder . Property < System.Guid > ( activation => activation. UserId ) . HasConversion < string > ( ) ;
// DateTimeToTicksConverter stores only DateTime.Ticks as a long. Kind is not kept, so a value read
// back has Kind Unspecified.
builder . Property < System.DateTime > ( activation => activation. Accessed ) . HasConversion < long > ( ( ValueConverter < System.DateTime , long > ) new DateTimeToTicksConverter ( ) ) ;
	} }
[Column ( "BrainId" ) ] public System . Guid BrainId { get ; set ; }
 [Column ( "UserId" ) ] public System . Guid UserId { get ; set ; }
[Column ( "Accessed" ) ] public System . DateTime Accessed { get ; set ; }
 }

[Table ("BrainAutoSync")]
public sealed class BrainAutoSync : EntityBase
{
 public static void Configure ( bool convertGuids , ModelBuilder modelBuilder ) 
{
 EntityTypeBuilder < BrainAutoSync > builder = modelBuilder . Entity < BrainAutoSync > ( ) ;
 EntityBase . ConfigureModel ( convertGuids , builder ) ;
 if ( convertGuids )
 {
 builder . Property < System.Guid > ( autoSync => autoSync. BrainId ) . HasConversion < string > ( ) ;
builder . Property < System.Guid > ( autoSync => autoSync. UserId ) . HasConversion < string > ( ) ;
} }
[Column ( "BrainId" ) ] public System . Guid BrainId { get ; set ; }
[Column ( "UserId" ) ] public System . Guid UserId { get ; set ; }
[Column ( "AutoSync" ) ] public bool AutoSync { get ; set ; }
 }

[Table ("BrainPastThoughtsLists")]
public class BrainPastThoughtsList : EntityBase
{
 public static void Configure ( bool convertGuids , ModelBuilder modelBuilder ) 
{
 EntityTypeBuilder < BrainPastThoughtsList > builder = modelBuilder . Entity < BrainPastThoughtsList > ( ) ;
 EntityBase . ConfigureModel ( convertGuids , builder ) ;
 if ( convertGuids )
 {
 builder . Property < System.Guid > ( list => list. BrainId ) . HasConversion < string > ( ) ;
builder . Property < System.Guid > ( list => list. UserId ) . HasConversion < string > ( ) ;
} }
/// <summary>
/// Stores the caller's list reference as given and draws a random Id.
/// </summary>
public static BrainPastThoughtsList Create ( Guid brainId, Guid userId,List<Guid> pastThoughts ) 
{
return(new BrainPastThoughtsList { Id=Guid . NewGuid ( ) ,BrainId=brainId,UserId=userId,PastThoughts=pastThoughts});}
[Column ( "BrainId" ) ] public Guid BrainId { get ; set ; }
[Column ( "UserId" ) ] public Guid UserId { get ; set ; }
/// <summary>
/// The setter passes the column text straight to DeserializeObject. PastThoughts has no
/// initializer, so it stays null until Create or this setter assigns it.
/// </summary>
[Column ( "PastThoughtsList" ) ] public string PastThoughtsJson { get { return ( JsonConvert . SerializeObject ( PastThoughts ) ) ; } set { PastThoughts = ( JsonConvert . DeserializeObject < List < Guid > > ( value ) ) ; } }
[NotMapped ( ) ]
public List < Guid > PastThoughts { get ; set ; }
 }

[Table ("ClientBrains")]
public class ClientBrain : EntityBase
{
public const int MaxConsecutiveSyncFailures = 5 ;
 public static void Configure ( bool convertGuids , ModelBuilder modelBuilder ) 
{
 EntityTypeBuilder < ClientBrain > builder = modelBuilder . Entity < ClientBrain > ( ) ;
 EntityBase . ConfigureModel ( convertGuids , builder ) ;
 if ( convertGuids )
 {
 builder . Property < System.Guid > ( brain => brain. BrainId ) . HasConversion < string > ( ) ;
builder . Property < System.Guid > ( brain => brain. UserId ) . HasConversion < string > ( ) ;
// LastSyncDate is stored as ticks in the same way as BrainActivation.Accessed.
builder . Property < System.DateTime > ( brain => brain. LastSyncDate ) . HasConversion < long > ( ( ValueConverter < System.DateTime , long > ) new DateTimeToTicksConverter ( ) ) ;
} }
public static ClientBrain Create ( System . Guid brainId , System . Guid userId )
{
// Only Id, BrainId, UserId and Status are set. AutoSync starts false, BrainKey 0,
// ConsecutiveSyncFailureCount 0 and LastSyncDate DateTime.MinValue, the defaults of their types.
return ( new ClientBrain { Id = ( System . Guid . NewGuid ( ) ) , BrainId = brainId , UserId = userId , Status = WelreLio.Client.BrainStatus.None } )
	;
}
[Column ( "BrainId" ) ] public System . Guid BrainId { get ; set ; }
[Column ( "UserId" ) ] public System . Guid UserId { get ; set ; }
[Column ( "AutoSync" ) ] public bool AutoSync { get ; set ; }
/// <summary>
/// The IndexedColumnAttribute marks BrainKey as a unique index, and BrainFolderName is built from
/// it.
/// </summary>
[WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute ( IsUnique = true ) ]
[Column ( "BrainKey" ) ] public int BrainKey { get ; set ; }
[NotMapped ( ) ]
public string BrainFolderName => ( Decode("õ","öMîtɤêÑ") + BrainKey . ToString ( ) . PadLeft ( 2 , '0' ) ) ;
[Column ( "LastSyncDate" ) ] public System . DateTime LastSyncDate { get ; set ; }
[Column ( "BrainStatus" ) ] public WelreLio.Client.BrainStatus Status { get ; set ; }
[Column ( "ConsecutiveSyncFailureCount" ) ] public int ConsecutiveSyncFailureCount { get ; set ; }
/// <summary>
/// Repeats the transform of Account.Decode, because that method is private to Account.
/// </summary>
static string Decode (string text,string key)
{
var seed = ( char ) ( key [0] + key[1] + key[2] + key[3] );
var chars = text.ToCharArray();
for ( int index = 0; index < chars.Length; index++ )
{
chars[index] = ( char ) ( chars[index] ^ ( ( seed + ( index * 7 ) ) % 255 ));
            }

		
return new string ( chars );
}
 
/// <summary>
/// Set to seven days, created once and shared by all instances.
/// </summary>
public static readonly TimeSpan InactivityPeriod = ( TimeSpan . FromDays ( 7 ) ) ;
 }

}
