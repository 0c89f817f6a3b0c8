using UnityEngine;

#if UNITY_3_5 || UNITY_4_0 || UNITY_4_1 || UNITY_4_2 || UNITY_4_3 || UNITY_4_4 || UNITY_4_5 || UNITY_4_6 || UNITY_4_7 || UNITY_4_8 || UNITY_4_9
#else

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class ES2_Sprite : ES2Type
{			
	public ES2_Sprite() : base(typeof(Sprite)){key = 31;}
	public override void Write(object data, ES2Writer writer)
	{			
		Sprite sprite = (Sprite)data;
		
		// Calculate pivot of sprite
		float offset_x = -sprite.bounds.center.x / sprite.bounds.extents.x / 2.0f + 0.5f;
		float offset_y = -sprite.bounds.center.y / sprite.bounds.extents.y / 2.0f + 0.5f;		
		
		// Write sprite data
		writer.Write(sprite.texture); 
		writer.Write(sprite.rect); 
		writer.Write(new Vector2(offset_x, offset_y));
		writer.Write(sprite.textureRect.width/sprite.bounds.size.x); 
		writer.Write(sprite.name);
	}

	public override object Read(ES2Reader reader)
	{			
		Sprite sprite = Sprite.Create(reader.Read<Texture2D>(), reader.Read<Rect>(), reader.Read<Vector2>(), reader.Read<float>());
		sprite.name = reader.Read<string>();
		return sprite;
	}
}
#endif
