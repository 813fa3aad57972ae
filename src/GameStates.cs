/*
 * Lists eight game states; INGAME is the first value, zero.
 */
using UnityEngine;

public enum GameStates{
	INGAME,
	LOJA_PERSONAGENS,
	LOJA_UPGRADES,
	LOJA_SHOP,
	MENU,
	NOVO_PERSONAGEM,
	MOVENDO,
	POPUPS
}
