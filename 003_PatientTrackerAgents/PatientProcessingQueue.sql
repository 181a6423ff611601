-- The queue of patients that the agent processes (PatientNotesProcessingAgent), in the master database (EDDS).
-- Status: 0 not started, 1 in progress (AgentArtifactID holds the job), 2 error (ErrorMessage says why).
-- [ID] INTEGER PRIMARY KEY numbers new rows by itself on the stand-in's SQLite (on SQL Server: INT IDENTITY(1,1)).
IF NOT EXISTS(SELECT 'true' FROM [INFORMATION_SCHEMA].[TABLES] WHERE [TABLE_NAME] = 'PatientProcessingQueue')
BEGIN
	CREATE TABLE [PatientProcessingQueue] (
		[ID] INTEGER PRIMARY KEY,
		[PatientArtifactID] INT NOT NULL,
		[WorkspaceArtifactID] INT NOT NULL,
		[AgentArtifactID] INT NULL,
		[Status] INT NOT NULL DEFAULT 0,
		[ErrorMessage] TEXT NULL
	)
END
