// ObstacleGroup names the container's move type ContainerType: it is ObstacleContainerType.
global using ContainerType = ObstacleContainerType;
