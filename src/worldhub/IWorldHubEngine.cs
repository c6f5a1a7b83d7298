/*
 * Declares the world hub members: a ButtonSignal<int> property; three ways to add a miniature
 * (from a city container, city config, interactable flag and mastery text; locked from a config;
 * or a coming-soon one with no arguments); and three per-city int calls: a Coroutine scroll taking
 * a snap time override, an unanimated scroll, and the miniature's RectTransform.
 */
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.worldhub
{
    public interface IWorldHubEngine
    {
        ButtonSignal<int> MiniatureSelectedSignal { get; }

        void AddMiniature(CityMiniatureContainer cityMiniature, WorldCityConfig worldCityConfig, bool isInteractable, string masteryText);

        void AddLockedMiniature(WorldCityConfig worldCityConfig);

        void AddComingSoonMiniature();

        Coroutine ScrollToMiniature(int city, float snapTimeOverride);

        void ScrollToMiniatureNoAnimation(int city);

        RectTransform RectTransformOfMiniature(int city);
    }
}
