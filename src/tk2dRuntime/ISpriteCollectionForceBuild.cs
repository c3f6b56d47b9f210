using UnityEngine;

namespace tk2dRuntime
{
	/// <summary>
	/// Interface for SpriteCollections to notify objects using sprites to
	/// rebuild when the texture is outdated or has changed.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		/// <summary>
		/// Return true only when this object draws from the given collection.
		/// </summary>
		bool UsesSpriteCollection( tk2dSpriteCollectionData spriteCollection );
		/// <summary>
		/// Called after the collection's texture changes, to rebuild.
		/// </summary>
		void ForceBuild();
	}
}
