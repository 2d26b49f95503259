/// <summary>
/// Level scenes. Stored as Interface.Location and mapped to scene names by EndResults in this
/// order, so the values must stay.
/// </summary>
public enum ESCENES {
	E_S_BARCELONA = 0,
	E_S_BOXES = 1,
	E_S_LONDON_NIGHT = 2,
	E_S_LXS = 3,
	E_S_LX_FACTORY = 4,
	E_S_MADRID = 5,
	E_S_MONTMARTRE = 6,
	E_S_PARIS_NIGHT = 7,
	E_S_SANTA_MONICA = 8,
	E_S_SAN_FRANCISCO = 9,
	E_S_SKATEPARK = 10,
	E_S_TOKYO = 11,
	E_S_TOKYO_OLD = 12,
	E_S_SKATEPARK_TUTORIAL = 13,
	E_S_ROME = 14,
	E_S_VENEZA = 15,
	E_S_FAVELA = 16,
	E_S_RIO_DE_JANEIRO = 17
}
