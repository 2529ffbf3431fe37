/*
 * Runs the game's days. Start loads day 1's tasks, and each task's completion removes it from the
 * active list. When the list empties, the day advances. Advancing clears every station's message,
 * moves the weekday counter round 1 to 7, and raises the day counter. At day 15 it finishes the
 * game; otherwise it loads the next day's tasks. A day with no tasks advances at once, so
 * LoadDaySettings and NextDay call each other until day 15.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskManager : MonoBehaviour
{
    public List<Task> ActiveTasks;

    public int DayOfWeek = 1;
    public int Day = 1;

    // Use this for initialization
    void Start()
    {
        ActiveTasks = new List<Task>();
        LoadDaySettings();       
    }

    public void NextDay()
    {
        ShowDayResults();
        ResetStations();

        // The weekday wraps from 7 back to 1 on its own, while Day only grows.
        DayOfWeek += 1;
        if (DayOfWeek > 7)
        {
            DayOfWeek = 1;
        }
        Day += 1;
        // Finishing day 14's tasks makes Day 15 here, which ends the game instead of loading
        // settings.
        if (Day == 15)
            FinishGame();
        else
            LoadDaySettings();
    }

    void ResetStations()
    {
        // This runs before LoadDaySettings, so the new day's tasks, which set messages on their
        // start stations, are not wiped.
        Transmission.NumbersStation[] stations = new Transmission.NumbersStation[] { Devices.HamRadio.Ankara, Devices.HamRadio.Athens, Devices.HamRadio.Berlin, Devices.HamRadio.Havana, Devices.HamRadio.London, Devices.HamRadio.Moscow, Devices.HamRadio.Paris, Devices.HamRadio.Washington };
        
        foreach(var station in stations)
        {
            station.LocationData.SetMessage(null);
        }
    }

    void LoadDaySettings()
    {
        if(Day == 1) // MONDAY
        {
            TransmitMessageTask task = new TransmitMessageTask(Devices.HamRadio.Moscow, Devices.HamRadio.Havana, "hole");
            ActiveTasks.Add(task);
        }

        if (Day == 2) // TUESDAY
        {
            Debug.Log("Enter Day2");
            TransmitMessageTask task1 = new TransmitMessageTask(Devices.HamRadio.London, Devices.HamRadio.Washington, "noah");
            ActiveTasks.Add(task1);

            TransmitMessageTask task2 = new TransmitMessageTask(Devices.HamRadio.Havana, Devices.HamRadio.Berlin, "postman");
            ActiveTasks.Add(task2);

        }

        if (Day == 3) // WEDNESDAY
        {
            TransmitMessageTask task1 = new TransmitMessageTask(Devices.HamRadio.London, Devices.HamRadio.Washington, "tea");
            ActiveTasks.Add(task1);

            TransmitMessageTask task2 = new TransmitMessageTask(Devices.HamRadio.Havana, Devices.HamRadio.Berlin, "river");
            ActiveTasks.Add(task2);

        }

        // LISTEN TO EVENTS
        foreach (Task t in ActiveTasks)
        {
            Debug.Log("Listen to Task");
            // C# foreach gives each pass its own t, so each handler removes the task it was
            // attached to. Only tasks added in this call are in the list, because a day advances
            // only once the list is empty.
            t.COMPLETED += () => OnTaskComplete(t);
        }

        // A day without tasks is done at once
        if (ActiveTasks.Count == 0)
            NextDay();
    }

    void OnTaskComplete(Task t)
    {
        // Removing first lets the last completion advance the day. NextDay then runs while the
        // task's COMPLETED event is still being raised.
        ActiveTasks.Remove(t);

        if(ActiveTasks.Count == 0)
        {
            NextDay();
        }
    }

    void FinishGame()
    {

    }

    void ShowDayResults()
    {

    }
}
