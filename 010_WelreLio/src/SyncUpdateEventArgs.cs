/*
 * Carries one sync update as event data (source and target ids, update kind, index, item kind,
 * count and change kind), each set once by the constructor and read only through get-only
 * properties.
 */
using System ;
using WelreLio .Model ;
using WelreLio.Core.Enums;

namespace WelreLio .Client .Sync
{
/// <summary>
/// Updates etc
/// </summary>
public class SyncUpdateEventArgs : EventArgs
{
	public Guid SourceId { get ; } 
	public Guid TargetId { get ; } 
	public SyncUpdateKind UpdateKind { get ; } 
	public int Index { get ; } 
	public ItemKind 
				ItemKind { get ; } 
	public int Count { get ; } 
	public ItemChange.ChangeKind 
				ChangeKind { get ; } 

	/// <summary>
	/// Stores every argument unchanged and without checks, so index and count accept any int,
	/// negative included.
	/// </summary>
	public SyncUpdateEventArgs (Guid sourceId , Guid targetId , 
								SyncUpdateKind updateKind , 
								       int index , ItemKind 
								itemKind       ,
								       int count , ItemChange.ChangeKind 
								changeKind         )
	{
		SourceId        =                  sourceId      ;
		TargetId        =                  targetId        ;
		UpdateKind        =                  updateKind        ;
		Index = 									       index      ;
		ItemKind = 								itemKind        ;
		Count = 									       count        ;
		ChangeKind  =  												changeKind          ;
	}
}
}
