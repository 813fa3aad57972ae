/*
 * Schedules and cancels gold-bag reminders through LocalNotification, with Portuguese or English
 * text picked from the device language. Both senders raise the shared idNotificacao on
 * MenuBehaviour first, so each notification gets a new id and ParaNotificacao cancels only the
 * latest one.
 */
using UnityEngine;

public class NotificationTest : MonoBehaviour {

    public static NotificationTest instance;

    void Start()
    {
        instance = this;
    }

    /// <summary>
    /// The delay is passed straight through, with exact execute mode and the same title, colour and
    /// icon as the other sender.
    /// </summary>
    public void SetNotificacaoBolsaOuro(int id, long delay)
    {
        MenuBehaviour.menuScript.idNotificacao++;
        string _os = string.Empty;
        // Compares the SystemLanguage enum name, so any other language gets the English text.
        if(Application.systemLanguage.ToString() == "Portuguese")
            _os = "Sua bolsa de ouro está ficando cheia! Venha coletar o ouro arrecadado.";
        else
            _os = "Your gold bag is getting full! Come get the collected gold.";

        LocalNotification.SendNotification(MenuBehaviour.menuScript.idNotificacao, delay, "Gold Miner Evolution", _os, new Color32(118, 47, 32, 0xff), true, true, true, "notify_icon_big", LocalNotification.NotificationExecuteMode.Exact);
    }

    public void ParaNotificacao()
    {
        LocalNotification.CancelNotification(MenuBehaviour.menuScript.idNotificacao);
    }

    public void SetNotificacaoSemBolsaOuro(int id, long delay)
    {
        MenuBehaviour.menuScript.idNotificacao++;
        string _os = string.Empty;
        if(Application.systemLanguage.ToString() == "Portuguese")
            _os = "Você não possui bolsa de ouro! Compre uma para coletar ouro enquanto está fora!";
        else
            _os = "You don't have a Gold Bag! Buy one to collect gold while you are away!";

        LocalNotification.SendNotification(MenuBehaviour.menuScript.idNotificacao, delay, "Gold Miner Evolution", _os , new Color32(118, 47, 32, 0xff), true, true, true, "notify_icon_big", LocalNotification.NotificationExecuteMode.Exact);
    }

}
