/*
 * Ties a rectangle to an id, an optional content string and a match error, and builds a tree
 * through its list of child nodes. ResetNode walks that tree depth first. The first node on each
 * branch whose id starts with the given prefix gets error zero and loses its children, and the
 * search goes no deeper into that branch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SOLVETRA.ImageRecognition
{
    public class Node
    {
        private string id;
        private string content;
        private Rectangle rect;
        private List<Node> children = new List<Node>();
        /// <summary>
        /// Starts at float.MaxValue until a caller sets it. ResetNode writes 0, and ToString prints
        /// it with two decimals.
        /// </summary>
        private float matchError = float.MaxValue;

        public Node(string id, Rectangle rect)
        {
            this.id = id;
            this.rect = rect;
        }

        public Rectangle Rect
        {
            get { return rect; }
            set { rect = value; }
        }

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        public List<Node> Children
        {
            get { return children; }
            set { children = value; }
        }

        public float MatchError
        {
            get { return matchError; }
            set { matchError = value; }
        }

        public override string ToString()
        {
            return string.Format("{0} ({5}) - ({1}, {2}) {3} * {4}, error: {6:f2}", new object[]
                {
                    id, rect.Left, rect.Top, rect.Width, rect.Height, string.IsNullOrEmpty(content) ? "<unknown>" : content,
                    matchError
                });
        }

        /// <summary>
        /// Id must not be null here. Because the match is on a prefix, nodeId "Card" resets both
        /// "Card1" and "Card2".
        /// </summary>
        public void ResetNode(string nodeId)
        {
            if (Id.StartsWith(nodeId))
            {
                MatchError = 0.0f;
                Children.Clear();
                return;
            }
            foreach (Node child in Children)
                child.ResetNode(nodeId);
        }
    }
}
