/*
 * Pools three figure objects under a cache transform. GetFigure pops one, applies the sprite and
 * weight for its type and shows it. PushFigure hides a figure and returns it to the stack, so at
 * most three figures are out at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Levels.Level093
{
    public class Level093FiguresController : MonoBehaviour
    {
        [Serializable]
        public struct FigureData
        {
            public FigureType type;
            public Sprite view;
            public float weight;
        }

        public enum FigureType
        {
            Cube,
            Cylinder,
            Ball,
            Cone,
        }

        public Transform figuresCacheTransform;
        public Level093Figure figurePrefab;
        public FigureData[] data;

        private Stack<Level093Figure> _figures;

        void Start()
        {
            _figures = new Stack<Level093Figure>();

            for (var i = 0; i < 3; i++)
            {
                var figure = Instantiate(figurePrefab, figuresCacheTransform);
                
                figure.gameObject.SetActive(false);

                _figures.Push(figure);
            }
        }

        public bool HasFigure()
        {
            return _figures.Count > 0;
        }

        public Level093Figure GetFigure(FigureType type)
        {
            // Stack.Pop throws on an empty stack, so callers check HasFigure first.
            var figure = _figures.Pop();

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i].type == type)
                {
                    figure.SetSprite(data[i].view);
                    figure.weight = data[i].weight;
                    break;
                }
            }

            figure.gameObject.SetActive(true);

            return figure;
        }

        public void PushFigure(Level093Figure figure)
        {
            figure.transform.SetParent(figuresCacheTransform);
            figure.gameObject.SetActive(false);
            _figures.Push(figure);
        }
    }
}
