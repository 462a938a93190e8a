/*
 * Drives car door and seat components frame by frame through Engine.Tick and checks their poses
 * and links. Doors swing open and shut over fixed steps, and seats place their points from
 * renderer bounds and bind the driver to the car.
 */
using UnityEngine;
using Xunit;

public class CarTests : SceneTest
{
    [Fact]
    public void DoorsSwingOutwardOverFixedStepsAndBack()
    {
        GameObject car = new GameObject("Car");
        CarInteractiveDoor left = Make<CarInteractiveDoor>("Left", car), right = Make<CarInteractiveDoor>("Right", car);
        left.transform.position = new Vector3(-1, 0, 0);
        right.transform.position = new Vector3(1, 0, 0);
        Engine.Tick(1);

        left.IsOpened = right.IsOpened = true;
        // After 14 frames (0.28 s) the left door is still turning. By 17 frames (0.34 s) the left
        // door faces +x and the right door faces -x.
        Engine.Tick(14);
        Assert.True(left.transform.forward.x < 0.99f);
        Engine.Tick(3);
        AssertNear(Vector3.right, left.transform.forward);
        AssertNear(new Vector3(-1, 0, 0), right.transform.forward);

        left.IsOpened = true;
        Engine.Tick(1);
        AssertNear(Vector3.right, left.transform.forward);

        left.IsOpened = false;
        Engine.Tick(17);
        AssertNear(Vector3.forward, left.transform.forward);

        // An inactive door gets no frames, yet the test expects the open pose at once, with no
        // Tick in between.
        left.gameObject.SetActive(false);
        left.IsOpened = true;
        AssertNear(Vector3.right, left.transform.forward);
    }

    [Fact]
    public void SeatsMakeMissingPointsAndFollowTheCar()
    {
        GTAVehicleAdapter car = Make<GTAVehicleAdapter>("Car");
        Make<Renderer>("Body", car.gameObject).bounds = new Bounds(new Vector3(0, 1.2f, 0), new Vector3(2, 1.6f, 4));
        Make<Renderer>("Light", car.gameObject).bounds = new Bounds(new Vector3(0, 3, 0), new Vector3(1, 1, 1));
        CarSeatsSystem seats = Make<CarSeatsSystem>("Seats", car.gameObject);
        Engine.Tick(1);

        // The expected 3.3 is built from the Body bounds (centre 1.2, height 1.6) and the seat's
        // 0.5 drop; the Light renderer at height 3 does not enter it.
        Assert.Equal(1.2f + 0.5f + 1.6f, seats.DistDriverSitPlaseToRoof, 3);
        Assert.False(seats.IsCharVisible);
        AssertNear(new Vector3(0, -0.5f, 0), seats.DriverSeatPlace.position);
        AssertNear(new Vector3(-1.5f, 0, 0), seats.DriverEnterPoint.position);
        AssertNear(new Vector3(1.5f, 0, 0), seats.DriverPassangerEnterPoint.position);
        // (1.5, -0.5, 0) is the way from the enter point at (-1.5, 0, 0) to the seat at (0, -0.5,
        // 0), so the enter point faces the seat.
        AssertNear(new Vector3(1.5f, -0.5f, 0).normalized, seats.DriverEnterPoint.forward);

        GameObject driver = new GameObject("Driver");
        car.HorizontalAxis = car.VerticalAxis = car.BrakeAxis = 1;
        seats.HumanDriver = null;
        Assert.Equal((0f, 0f, 0f), (car.HorizontalAxis, car.VerticalAxis, car.BrakeAxis));

        seats.HumanDriver = driver.transform;
        car.gameObject.SetActive(false);
        Assert.False(driver.activeSelf);
        car.gameObject.SetActive(true);
        Assert.True(driver.activeSelf);
        GameObject.Destroy(car.gameObject);
        Assert.False(driver);
    }
}
