/*
 * A task that puts an encoded message on a start station and completes when the end station
 * reports receiving the plain word.
 */
using UnityEngine;

public class TransmitMessageTask : Task
{
    private string sentMessage = null;

    public TransmitMessageTask(Transmission.NumbersStation startStation, Transmission.NumbersStation endStation, string message)
    {
        // The broadcast text is the end station's LocationEnumToString result followed by the
        // word, while the check below compares against the word alone.
        string fullMessage = CLocation.LocationEnumToString(endStation.LocationData.GetLocationId()) + message;
        CMessage sendedMessage = new CMessage(startStation.LocationData.GetLocationId(), endStation.LocationData.GetLocationId(), startStation.LocationData.GetCodexType(), fullMessage);

        this.sentMessage = message;

        startStation.LocationData.SetMessage(sendedMessage);
        Debug.Log("Start TransmitMessage: " + fullMessage);

        // The handler stays attached after completion, so a later match calls CompleteTask again,
        // which then finds no COMPLETED handlers.
        endStation.RecievedDigital += ProcessRecieveMessage;
    }

    void ProcessRecieveMessage(string msg)
    {
        // This is an exact, case-sensitive match. A wrong message only logs, and the task stays
        // open.
        if (msg == sentMessage)
        {
            Debug.Log("Recieved Correct Message!!!!!!");
            CompleteTask();
        }
        else
        {
            Debug.Log("Recieved Wrong Message!!!!!!");
        }

    }
}
