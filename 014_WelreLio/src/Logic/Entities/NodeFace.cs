/*
 * Describes one face of a node: a text with a type, a colour and a scope that decides which nodes
 * it applies to. Each factory method sets the scope and the GUIDs that scope uses, then passes the
 * face to CreateFor. CreateFor gives the face a new LinkGuid and sets its text, its type (which
 * also sets SortingOrder) and the data that owns it. Matches checks a face against a brain, parent
 * node, node and optional scope, comparing only the GUIDs that are relevant to the face's own
 * scope.
 */
using System;

namespace WelreLio.Logic.Entities
{
    public class NodeFace
    {
        /// <summary>
        /// Written only by the NodeType setter. The property has no getter, so this value matters
        /// only through the SortingOrder it produces.
        /// </summary>
        private NodeFaceType _nodeType;

        // ##################################################
        // Properties

        public Guid LinkGuid { get; set; }
        public Guid ParentNodeGuid { get; set; }
        public Guid NodeGuid { get; set; }
        public Guid OwningBrainId { get; set; }
        public NodeFaceScope Scope { get; set; }
        public string FaceText { get; set; }
        public int Color { get; set; }

        /// <summary>
        /// Sets the NodeFaceType and the sorting order that belongs to it.
        /// </summary>
        public NodeFaceType NodeType
        {
            // Maps the type to a sort rank: NoType 0, Attribute 1, Url 500, File 2000, FileToOpen
            // 3000. A value outside the enum, such as (NodeFaceType)7, keeps the default of 1.
            set
            {
                _nodeType = value;
                int tempSortingOrder = 1;
                switch (_nodeType)
                {
                    case NodeFaceType.NoType:
                        tempSortingOrder = 0;
                        break;
                    case NodeFaceType.Attribute:
                        tempSortingOrder = 1;
                        break;
                    case NodeFaceType.Url:
                        tempSortingOrder = 500;
                        break;
                    case NodeFaceType.File:
                        tempSortingOrder = 2000;
                        break;
                    case NodeFaceType.FileToOpen:
                        tempSortingOrder = 3000;
                        break;
                }
                SortingOrder = tempSortingOrder;
            }
        }

        /// <summary>
        /// Stays 0 until NodeType is set; every factory method sets it through CreateFor.
        /// </summary>
        public int SortingOrder { get; private set; }

        /// <summary>
        /// Only 0 to 99 inclusive counts as a colour, so the constructor's -1 means no colour.
        /// </summary>
        public bool HasColor { get { return Color > -1 && Color < 100; } }

        public NodeFace()
        {
            Color = -1;
        }

        public WelreLioData OwningBrain { get; set; }

        public int DisplayIndex { get; set; }

        public WelreLioData LinkedBrain { get; set; }

        public bool Matches(Guid parBrainGuid,
            Guid? parParentNodeGuid,
            Guid? parNodeGuid,
            NodeFaceScope? parScope)
        {
            return Matches(this, parBrainGuid, parParentNodeGuid, parNodeGuid, parScope);
        }

        /// <summary>
        /// Global faces set no GUIDs, since Matches accepts them for any context.
        /// </summary>
        public static NodeFace CreateNodeFace(string parFaceText,
            NodeFaceType parNodeType,
            WelreLioData parWelreLioData)
        {
            return CreateFor(
                new NodeFace() { Scope = NodeFaceScope.Global },
                parFaceText,
                parNodeType,
                parWelreLioData);
        }

        /// <summary>
        /// Parent and ParentType faces both store only ParentNodeGuid and are compared the same way
        /// in Matches.
        /// </summary>
        public static NodeFace CreateParentFace(string parFaceText,
            Guid parParentNode,
            NodeFaceType parNodeType,
            WelreLioData parWelreLioData)
        {
            return CreateFor(new NodeFace()
            {
                Scope = NodeFaceScope.Parent,
                ParentNodeGuid = parParentNode
            },
                parFaceText,
                parNodeType,
                parWelreLioData);
        }

        public static NodeFace CreateParentTypeFace(string parFaceText,
            Guid parParentNode,
            NodeFaceType parNodeType,
            WelreLioData parWelreLioData)
        {
            return CreateFor(new NodeFace()
            {
                Scope = NodeFaceScope.ParentType,
                ParentNodeGuid = parParentNode
            },
                parFaceText,
                parNodeType,
                parWelreLioData);
        }

        /// <summary>
        /// NodeInBrain faces need both the node and the brain GUID to match.
        /// </summary>
        public static NodeFace CreateNodeInBrainFace(string parFaceText,
            Guid parNode,
            Guid parOwningBrain,
            NodeFaceType parNodeType,
            WelreLioData parWelreLioData)
        {
            return CreateFor(new NodeFace()
            {
                Scope = NodeFaceScope.NodeInBrain,
                NodeGuid = parNode,
                OwningBrainId = parOwningBrain
            },
                parFaceText,
                parNodeType,
                parWelreLioData);
        }

        public static NodeFace CreateBrainFace(string parFaceText,
            Guid parOwningBrain,
            NodeFaceType parNodeType,
            WelreLioData parWelreLioData)
        {
            return CreateFor(new NodeFace()
            {
                Scope = NodeFaceScope.Brain,
                OwningBrainId = parOwningBrain
            },
                parFaceText,
                parNodeType,
                parWelreLioData);
        }


        /// <summary>
        /// Sets the necessary values in parFace.
        /// </summary>
        /// <param name="parFace">the face to do initializations.</param>
        /// <param name="parFaceText">The text to set.</param>
        /// <param name="parNodeType">The type of the node.</param>
        /// <param name="parWelreLioData">Welrelio data owning this face.</param>
        /// <returns></returns>
        private static NodeFace CreateFor(NodeFace parFace,
            string parFaceText,
            NodeFaceType parNodeType,
            WelreLioData parWelreLioData)
        {
            // Every call creates a fresh LinkGuid, so two faces built from the same arguments
            // still differ.
            parFace.LinkGuid = Guid.NewGuid();
            parFace.FaceText = parFaceText;
            // Goes through the property setter so that SortingOrder is set along with the type.
            parFace.NodeType = parNodeType;
            parFace.OwningBrain = parWelreLioData;
            return parFace;
        }

        /// <summary>
        /// A given parScope acts as a filter and rejects faces of any other scope. The face's own
        /// scope then decides which arguments are compared. Example: a Brain face owned by B
        /// matches Matches(B, null, null, null) but not Matches(B, null, null, Parent).
        /// </summary>
        public static bool Matches(NodeFace parFace,
            Guid parBrainGuid,
            Guid? parParentNodeGuid,
            Guid? parNodeGuid,
            NodeFaceScope? parScope)
        {
            bool returnValue = false;
            if (parScope.HasValue && parFace.Scope != parScope.Value)
            {
                return returnValue;
            }
            if (parFace.Scope == NodeFaceScope.Global)
            {
                returnValue = true;
            }
            else if (parFace.Scope == NodeFaceScope.Parent
                && parFace.ParentNodeGuid == parParentNodeGuid)
            {
                returnValue = true;
            }
            else if (parFace.Scope == NodeFaceScope.NodeInBrain
                && parFace.NodeGuid == parNodeGuid
                && parFace.OwningBrainId == parBrainGuid)
            {
                returnValue = true;
            }
            else if (parFace.Scope == NodeFaceScope.Brain
                && parFace.OwningBrainId == parBrainGuid)
            {
                returnValue = true;
            }
            else if (parFace.Scope == NodeFaceScope.ParentType
                && parFace.ParentNodeGuid == parParentNodeGuid)
            {
                returnValue = true;
            }
            // A scope value not listed above leaves the result false.
            return returnValue;
        }

        /// <summary>
        /// The numbers are set explicitly; sort order comes from the NodeType setter, not from
        /// these values.
        /// </summary>
        public enum NodeFaceType
        {
            NoType = 0,
            Attribute = 1,
            Url = 2,
            File = 3,
            FileToOpen = 4
        }
    }
}
