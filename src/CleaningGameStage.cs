/*
 * Runs one cleaning round: Show hides every item, then picks a shuffled subset sized by the
 * difficulty and scatters it at least 2.5 units apart inside the items area. Selecting an item
 * turns the others off and the container on; each item reaching the container is removed, scores a
 * point and re-enables the rest. When none remain, stage completion runs one second later.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Game available stages
/// </summary>
public class CleaningGameStage : GameStage
{
    /// <summary>
    /// Used only for its offset and size as the spawn rectangle; the collider is disabled in Awake
    /// so it never collides.
    /// </summary>
    public BoxCollider2D itemsArea;

    public CleaningContainerGameObject cleaningContainer;
    public List<CleaningItemGameObject> stageCleaningItems = new List<CleaningItemGameObject>();

    /// <summary>
    /// Subset chosen by PrepareScene; GetRange returns a separate list, so removing items here
    /// leaves stageCleaningItems intact.
    /// </summary>
    protected List<CleaningItemGameObject> remainedItems;

    protected CleaningItemGameObject currentItem;

    private void Awake()
    {
        // hide items area
        itemsArea.enabled = false;

        // cleaning items events
        foreach (var item in stageCleaningItems)
        {
            CleaningItemGameObject selectedItem = item;
            // The local copy is captured so each listener passes its own item.
            item.onActivated.AddListener(() => OnCleaningItemSelected(selectedItem));
            item.onInContainer.AddListener(OnCleaningItemInContainer);
        }
    }

    // Show stage
    public override void Show()
    {
        // super
        base.Show();

        // Hide all items
        foreach (CleaningItemGameObject cleaningItem in stageCleaningItems)
            cleaningItem.gameObject.SetActive(false);

        // prepare scene
        PrepareScene();

        // turn off container
        cleaningContainer.TurnOff();
    }

    // on cleaning item selected opened
    protected void OnCleaningItemSelected(CleaningItemGameObject selectedItem)
    {
        // turn off any item
        foreach (CleaningItemGameObject item in remainedItems)
        {
            if (item != selectedItem)
                item.TurnOff();
        }

        // turn on container
        cleaningContainer.TurnOn();

        // current item
        currentItem = selectedItem;
    }

    /// <summary>
    /// Relies on currentItem having been set by a prior selection; the same handler is registered
    /// on every item, so the item removed is the last one selected.
    /// </summary>
    protected void OnCleaningItemInContainer()
    {
        //remove current
        remainedItems.Remove(currentItem);

        // turn off container
        cleaningContainer.TurnOff();

        // increase score
        GameController.GetInstance().IncreaseScore();

        // turn on any item
        foreach (CleaningItemGameObject item in remainedItems)
            item.TurnOn();

        // notify game controller
        if(remainedItems.Count == 0)
            CleaningGameController.GetInstance().Invoke("OnStageCompleted", 1);
    }

    /// <summary>
    /// GetRange throws ArgumentException when the difficulty asks for more items than the stage
    /// lists, e.g. 3 requested from a list of 2.
    /// </summary>
    protected void PrepareScene()
    {
        // shuffle
        stageCleaningItems.Shuffle();

        // add the required items
        remainedItems = stageCleaningItems.GetRange(0, CleaningGameController.GetInstance().GetDifficulty().GetMaxObjects());

        // Put objects in random positions
        do
        {
            foreach (CleaningItemGameObject remainetItem in remainedItems)
            {
                Vector3 v = new Vector3();

                // Example: offset (0, -1) and size (10, 4) give x in -5..5 and y in -3..1; the
                // result is assigned as a world position.
                v.x = itemsArea.offset.x + Random.Range(-itemsArea.size.x / 2, itemsArea.size.x / 2);
                v.y = itemsArea.offset.y + Random.Range(-itemsArea.size.y / 2, itemsArea.size.y / 2);

                remainetItem.gameObject.transform.position = v;
            }
        } while (!IsSceneValid());

        foreach (CleaningItemGameObject remainedItem in remainedItems)
        {
            remainedItem.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Compares every ordered pair, so each pair is checked twice; with 3 items that is 6 distance
    /// tests, failing on the first under 2.5.
    /// </summary>
    protected bool IsSceneValid()
    {
        foreach (CleaningItemGameObject remainedItem1 in remainedItems)
        {
            foreach (CleaningItemGameObject remainedItem2 in remainedItems)
            {
                if (remainedItem1 == remainedItem2)
                    continue;

                // objects too close
                if (Vector3.Distance(remainedItem1.gameObject.transform.position, remainedItem2.gameObject.transform.position) < 2.5f)
                    return false;
            }
        }

        return true;
    }
    
}
