/*
 * Walks every renderer under the object, inactive ones included. Each shared material is pointed
 * at the shader Shader.Find returns for the same name, and is left as it is when no shader is
 * found.
 */
using UnityEngine;

/// <summary>
/// アセットバンドルから出したモデルのシェーダーを、同じ名前の実行環境のシェーダーに付け直す
/// (エディタでバンドルのシェーダーが表示できない対策)。
/// </summary>
public class ReApplyShaders
{
	public static void ShaderReattachForEditor( GameObject obj )
	{
		if( obj == null ) return;
		foreach( Renderer renderer in obj.GetComponentsInChildren<Renderer>( true ) ) {
			Material material = renderer.sharedMaterial;
			if( material == null || material.shader == null ) continue;
			Shader shader = Shader.Find( material.shader.name );
			if( shader != null ) material.shader = shader;
		}
	}
}
