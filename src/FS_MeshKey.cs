/*
 * Key pairing a material with a static flag, so keys with the same material and flag are equal and
 * hash alike, as dictionary keys need.
 */
using UnityEngine;

public class FS_MeshKey {
	//------------------------------------
	public bool isStatic;
	public Material mat;
	//------------------------------------
	public FS_MeshKey(Material m, bool s){
		isStatic = s;
		mat = m;
	}
	//------------------------------------
	public override bool Equals (object obj)
	{
		if (!(obj is FS_MeshKey)) {return false;}
		FS_MeshKey key = (FS_MeshKey) obj;
		if (key.isStatic == isStatic && key.mat == mat) {return true;}
		return false;
	}
	//------------------------------------
	public override int GetHashCode ()
	{
		// XOR of both hashes keeps equal keys hashing equal; a null material throws here.
		return isStatic.GetHashCode() ^ mat.GetHashCode();
	}
	//------------------------------------
}
