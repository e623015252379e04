/// <summary>
/// Version categories numbered from zero: parameters, localization, movie media, asset bundles and
/// event data.
/// </summary>
public enum VersionType
{
	param_game = 0,
	param_other,
	localize,

	media_movie,

	abundle_card,
	abundle_map,
	abundle_itemicon,
	abundle_model,
	abundle_battleeffect,
	abundle_chara,
	abundle_charaicon,
	abundle_silhouetteicon,
	abundle_attributeicon,
	abundle_banner,
	eventdata,
};
