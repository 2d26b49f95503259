/// <summary>
/// Nine members with the default values 0 to 8, in declared order.
/// </summary>
public enum ECOMBO {
	E_C_15,
	E_C_30,
	E_C_50,
	E_C_75,
	E_C_100,
	E_C_125,
	E_C_150,
	E_C_175,
	E_C_200
}
